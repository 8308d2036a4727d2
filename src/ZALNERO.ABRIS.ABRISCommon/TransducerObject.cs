/*
 * Pairs a transducer kind with its image and a contra flag.
 */
using System.Drawing;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class TransducerObject
	{		
		public TransducerType transducer;
		public Image transducerImage;
		public bool isContra;
	}

} //end namespace
