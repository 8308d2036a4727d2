namespace SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders
{
    // Target Struct enums
    public enum EarSide
    {
        Undefined = -1, //not 0 due to core code. 
        Right, // = 0; not specified in XLS = default value 
        Left,// = 1;
        Both,// = 2; not specified in XLS
    }
}
