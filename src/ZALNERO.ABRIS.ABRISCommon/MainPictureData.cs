/*
 * Holds four electrode positions on a picture plus its image and type. Compare acts as an equality
 * test with a reason code rather than an ordering: it returns 0 when all checked fields match.
 */
using System;
using System.Collections;
using System.Drawing;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class MainPictureData : IComparer
	{
		private int noOfElectrodes;
		private Point[] electrodePositions = new Point[4];
		private Image  babyface;
		private ImageType type;
		
		public MainPictureData()
		{}

		/// <summary>
		/// Sets all four positions at once, so the electrode count stays 0 until this is called.
		/// </summary>
		public void SetElectrodePositions(Point vertex, Point ground, Point leftOrMastoid, Point right, Image img, ImageType t)
		{
			electrodePositions[0] = vertex;
			electrodePositions[1] = ground;
			electrodePositions[2] = leftOrMastoid;
			electrodePositions[3] = right;
			noOfElectrodes = 4;
			babyface = img;
			type = t;
		}

		public int NoOfElectrodes 
		{ 
			get 
			{ 
				return noOfElectrodes; 
			} 
		}

		public Point VertexPos 
		{ 
			get 
			{ 
				return electrodePositions[0]; 
			} 
		}

		public Point GroundPos 
		{ 
			get 
			{ 
				return electrodePositions[1]; 
			} 
		}

		public Point LeftOrMastoidPos 
		{ 
			get
			{ 
				return electrodePositions[2]; 
			} 
		}

		public Point RightPos 
		{ 
			get
			{ 
				return electrodePositions[3]; 
			} 
		}

		public Image Image 
		{ 
			get
			{ 
				return babyface; 
			} 
		}

		public ImageType ImageType 
		{ 
			get
			{ 
				return type; 
			} 
		}

		/// <summary>
		/// Returns the 1-based index of the first differing field (positions 1–4, image 5, count
		/// 6), or -1 if anything throws: a non-MainPictureData argument, or a null image on x once
		/// the positions match, as with two instances never set. ImageType is not compared.
		/// </summary>
		public int Compare(object x, object y)
		{
			try
			{
				MainPictureData a = (MainPictureData)x;
				MainPictureData b = (MainPictureData)y;

				if (!a.electrodePositions[0].Equals(b.electrodePositions[0]))
					return 1;

				if (!a.electrodePositions[1].Equals(b.electrodePositions[1]))
					return 2;

				if (!a.electrodePositions[2].Equals(b.electrodePositions[2]))
					return 3;

				if (!a.electrodePositions[3].Equals(b.electrodePositions[3]))
					return 4;

				if (!a.babyface.Equals(b.babyface))
					return 5;
                
				if (!a.NoOfElectrodes.Equals(b.NoOfElectrodes))
					return 6;
			}
			catch (Exception)
			{
				return -1;
			}
			return 0;
		}
	}
}
