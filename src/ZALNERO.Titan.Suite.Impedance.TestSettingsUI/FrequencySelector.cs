using System;
using ZALNERO.Common.UI;
using System.Windows.Forms;
using Titan_OctaveFrequencyList = global::ImpCommon.OctaveFrequencyList;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
   /// <summary>
   /// The frequency selector is a trackbar that has extra logic attached to it in order to 
   /// suit electroacoustics. 
   /// Set the start and stop frequency first, then set frequency list. This would call the property change 
   /// event resulting in setting the scroll frequencies
   /// </summary>
   internal class FrequencySelector : SetupScrollBar
   {
      /// <summary>
      /// Set just before OnScroll assigns Value, so that the ValueChanged raised by that assignment
      /// is not snapped a second time.
      /// </summary>
      bool valueChanging = false;
      Array frequencies = null;
      bool useFrequencyList = false;
      Titan_OctaveFrequencyList.OctaveStep step = Titan_OctaveFrequencyList.OctaveStep.STEP_3_OCT;
      int startFrequency = 100;
      int stopFrequency = 10000;
      int startIndex = 16;
      int stopIndex = 176;
      int maxAllowedIndex = 10000000;
      int minAllowedIndex = -10000000;

      public FrequencySelector()
      {
         Minimum = startIndex;
         Maximum = stopIndex;
         this.Scroll += new ScrollEventHandler(OnScroll);
         this.ValueChanged += new EventHandler(OnValueChanged);
      }
      /// <summary>
      /// A Value set from outside is snapped through OnScroll. The flag is cleared on every call so
      /// the next outside change is snapped again.
      /// </summary>
      private void OnValueChanged(object sender, EventArgs e)
      {
         if (valueChanging == false)
         {
            OnScroll(sender, new ScrollEventArgs(ScrollEventType.SmallDecrement, Value));
         }
         valueChanging = false;
      }

      private void OnScroll(object sender, ScrollEventArgs e)
      {
         //if the new index is less then minindex
         if (e.NewValue < minAllowedIndex)
         {
            e.NewValue = minAllowedIndex;
         }

         //if the new index goes above max index
         if (e.NewValue > maxAllowedIndex)
         {
            e.NewValue = maxAllowedIndex;
         }

         valueChanging = true;
         // Round-trips the index through its frequency and back to an index for the current step,
         // so the thumb only rests on step positions.
         Value = Titan_OctaveFrequencyList.GetNearestFrequencyIndex(Titan_OctaveFrequencyList.GetFrequency(e.NewValue), step);
         // Passes the snapped index back in the event args, so scroll handlers see the same value
         // as Value.
         e.NewValue = Value;
      }

      public System.Array FrequencyList
      {
         get
         {
            return frequencies;
         }
         set
         {
            frequencies = value;
         }
      }

      public bool UseFrequencyList
      {
         get
         {
            return useFrequencyList;
         }
         set
         {
            useFrequencyList = value;
         }
      }

      public Titan_OctaveFrequencyList.OctaveStep OctaveStep
      {
         get
         {
            return step;
         }
         set
         {
            step = value;
         }
      }
      
      public int StartFrequency
      {
         get
         {
            return startFrequency;
         }
         set
         {
            startFrequency = value;
            // The index depends on the current step, so set OctaveStep before StartFrequency and
            // StopFrequency. Changing the step later does not recompute either index.
            StartIndex = Titan_OctaveFrequencyList.GetNearestFrequencyIndex(startFrequency, step);
         }
      }
      
      public int StopFrequency
      {
         get
         {
            return stopFrequency;
         }
         set
         {
            stopFrequency = value;
            StopIndex = Titan_OctaveFrequencyList.GetNearestFrequencyIndex(stopFrequency, step);
         }

      }

      public int StartIndex
      {
         get
         {
            return startIndex;
         }
         set
         {
            startIndex = value;
            this.Minimum = value;
         }
      }

      public int StopIndex
      {
         get
         {
            return stopIndex;
         }
         set
         {
            stopIndex = value;
            this.Maximum = value;
         }
      }

      /// <summary>
      /// the maximum allowed index of frequency
      /// </summary>
      public int MaxAllowedIndex
      {
         get
         {
            return maxAllowedIndex;
         }
         set
         {
            maxAllowedIndex = value;
         }
      }

      /// <summary>
      /// the miminum allowed index of frequency
      /// </summary>
      public int MinAllowedIndex
      {
         get
         {
            return minAllowedIndex;
         }
         set
         {
            minAllowedIndex = value;
         }
      }
   }
}
