/*
 * Keeps one transducer per ear, each paired with a picture chosen by its kind and ear, and saves
 * and loads the two kinds under LeftTransducer and RightTransducer elements. The constructor,
 * SetTransducer and LoadFromXML all build entries through GetTransducerObj, so both properties
 * always hold an entry with a picture. Saving stores only the kind, and loading rebuilds the
 * pictures from it.
 */
using System.Drawing;
using System.Xml;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using Resources = ZALNERO.ABRIS.ABRISCommon.Properties.Resources;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// Settings that hold for every protocol: the transducer on each ear.
    /// </summary>
    public class GeneralSettings
    {
        public GeneralSettings()
        {
            // NotSet takes the default branch, so a new settings object shows the unknown picture
            // on both ears.
            LeftTransducer = GetTransducerObj(TransducerType.NotSet, EarSide.Left);
            RightTransducer = GetTransducerObj(TransducerType.NotSet, EarSide.Right);
        }

        public TransducerObject LeftTransducer { get; private set; }

        public TransducerObject RightTransducer { get; private set; }

        /// <summary>
        /// Puts the transducer on the ear (both ears for Both).
        /// </summary>
        public void SetTransducer(TransducerType transducer, EarSide side)
        {
            // Left and Both pass this test and Right and Both pass the next one, so Both sets the
            // two ears in turn.
            if (side != EarSide.Right)
            {
                LeftTransducer = GetTransducerObj(transducer, EarSide.Left);
            }

            if (side != EarSide.Left)
            {
                RightTransducer = GetTransducerObj(transducer, EarSide.Right);
            }
        }

        /// <summary>
        /// The transducer with its picture for the ear: the left or right picture of its kind, the
        /// unknown picture for a kind without one.
        /// </summary>
        public TransducerObject GetTransducerObj(TransducerType transducer, EarSide side)
        {
            // Any side other than Left, Both included, gets the right-hand picture.
            bool left = side == EarSide.Left;
            Image image;
            switch (transducer)
            {
                // TDH39 and DD45 share the TDH39 pictures.
                case TransducerType.TDH39:
                case TransducerType.DD45:
                    image = left ? Resources.TDH39_left : Resources.TDH39_right;
                    break;
                case TransducerType.EARABR:
                    image = left ? Resources.LeftInsert : Resources.RightInsert;
                    break;
                case TransducerType.BERAPhone:
                    image = left ? Resources.BERAphone_left : Resources.BERAphone_right;
                    break;
                case TransducerType.IOW:
                    image = left ? Resources.IOWLeft : Resources.IOWRight;
                    break;
                case TransducerType.EarMuffin:
                    image = left ? Resources.MuffinLeft : Resources.MuffinRight;
                    break;
                case TransducerType.IP30ABR:
                    image = left ? Resources.IP30_Left : Resources.IP30_Right;
                    break;
                case TransducerType.EarCupSanibelIP30:
                    image = left ? Resources.IP30Cup_Left : Resources.IP30Cup_Right;
                    break;
                default:
                    image = Resources.Unknown;
                    break;
            }

            // Entries built here are never marked contralateral.
            return new TransducerObject { transducer = transducer, transducerImage = image, isContra = false };
        }

        public void LoadFromXML(XmlElement element)
        {
            // NotSet is passed as the fallback, so an element that is missing or unreadable gives
            // the unknown picture for that ear.
            SetTransducer(element.ReadValue("LeftTransducer", TransducerType.NotSet), EarSide.Left);
            SetTransducer(element.ReadValue("RightTransducer", TransducerType.NotSet), EarSide.Right);
        }

        public void SaveToXML(XmlElement element)
        {
            // The kind is written as its integer value, which is what LoadFromXML reads back.
            element.WriteValue("LeftTransducer", (int)LeftTransducer.transducer);
            element.WriteValue("RightTransducer", (int)RightTransducer.transducer);
        }
    }
}
