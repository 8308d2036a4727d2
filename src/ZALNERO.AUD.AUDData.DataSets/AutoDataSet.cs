/*
 * A ToneDataSet subtype that adds nothing beyond a parameterless constructor.
 */
namespace ZALNERO.AUD.AUDData.DataSets
{
    public class AutoDataSet : ToneDataSet
    {
        public AutoDataSet() : base()
        {
        }
    }
}
