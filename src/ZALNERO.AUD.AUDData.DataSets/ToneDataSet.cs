/*
 * Keeps a list of audiogram tone curves (ToneData) and derives per-ear aggregates from them: an
 * air conduction PTA, a bone conduction PTA, a CPT score and a Roser value. Curves enter through
 * Add or RestoreData, which subscribe the set to each curve's ToneDataChanged. Every later change
 * then goes through ToneDataToneDataChanged, which recalculates the aggregates for that curve's
 * ear and conduction before relaying set-level and point-level events. PTA and CPT results are
 * cached per ear with double.MinValue meaning no value, and their events fire only when a new
 * value differs from the cache; CPT on an ear without air curves is the exception. Both PTAs
 * average over the Fletcher frequency lists, so no PTA appears until those lists are assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.AUD.AUDData.AUDSettings;

namespace ZALNERO.AUD.AUDData.DataSets
{
    /// <summary>
    /// The set is itself the List of curves, so indexing, Count and LINQ queries all run over the
    /// curves directly; base List methods such as Remove bypass the subscription and event logic,
    /// which only Add and RemoveCurve perform.
    /// </summary>
    public class ToneDataSet : List<ToneData>, IDataSet, IToneDataSet
    {
        /// <summary>
        /// Frequencies averaged for the air PTA; empty until SetFletcherFrequencies_AC is assigned,
        /// and while empty CalculatePTA_AC_Value returns double.MinValue.
        /// </summary>
        private IEnumerable<int> fletcherFrequencies_AC = new List<int>();
        /// <summary>
        /// Frequencies averaged for the bone PTA and checked by TransferToOtherEar; empty until
        /// SetFletcherFrequencies_BC is assigned.
        /// </summary>
        private IEnumerable<int> fletcherFrequencies_BC = new List<int>();

        /// <summary>
        /// Last CPT per ear, with double.MinValue as the no-value marker; RecalculateCPT compares
        /// against it to decide whether CPTChanged must fire.
        /// </summary>
        private readonly Dictionary<EarSide, double> cptValues = new Dictionary<EarSide, double>
        {
            { EarSide.Left, double.MinValue },
            { EarSide.Right, double.MinValue },
            { EarSide.Both, double.MinValue }
        };

        /// <summary>
        /// Last air PTA per ear; RecalculatePTA_AC raises PTA_AC_Changed only when a new value
        /// differs from the entry here.
        /// </summary>
        private readonly Dictionary<EarSide, double> pta_AC_Values = new Dictionary<EarSide, double>
        {
            { EarSide.Left, double.MinValue },
            { EarSide.Right, double.MinValue },
            { EarSide.Both, double.MinValue }
        };

        /// <summary>
        /// Last bone PTA per ear; RecalculatePTA_BC may also write the other ear's entry when a
        /// value is transferred between ears.
        /// </summary>
        private readonly Dictionary<EarSide, double> pta_BC_Values = new Dictionary<EarSide, double>
        {
            { EarSide.Left, double.MinValue },
            { EarSide.Right, double.MinValue },
            { EarSide.Both, double.MinValue }
        };

        /// <summary> Event raised when the air conduction PTA value changes </summary>
        public event PTAChangedDelegate PTA_AC_Changed;

        /// <summary> Event raised when the bone conduction PTA value changes </summary>
        public event PTAChangedDelegate PTA_BC_Changed;

        /// <summary> Event raised when the CPT value changes </summary>
        public event CPTChangedDelegate CPTChanged;

        /// <summary> Event raised when the Roser value is recalculated </summary>
        public event PTAChangedDelegate Roser_Changed;

        /// <summary> Event raised when the dataset is changed </summary>
        public event DataSetChangedDelegate DataSetChanged;

        /// <summary> Event raised when a Tone Data is removed from the dataset </summary>
        public event ToneDataRemovedDelegate ToneDataRemoved;

        /// <summary>
        /// The three point events are raised at the end of ToneDataToneDataChanged, after the
        /// aggregates are recalculated, and are chosen by the change type the curve reports.
        /// </summary>
        public event TonePointAddedDelegate TonePointAdded;

        public event TonePointChangedDelegate TonePointChanged;
        
        public event TonePointRemovedDelegate TonePointRemoved;

        /// <summary> Event raised when a Tone Data is added to the dataset </summary>
        public event ToneDataAddedDelegate ToneDataAdded;

        /// <summary> Event raised when a tone data curve of the dataset changes </summary>
        public event ToneDataSetChangedDelegate ToneDataSetChanged;

        #region Public Methods

        /// <summary>
        /// Adds the specified <see cref="ToneData"/> to the collection.
        /// </summary>
        /// <param name="toneData">The tone data.</param>
        public void Add(ToneData toneData)
        {
            // The curve is stored before subscribing and before the events fire, so a
            // ToneDataAdded handler already finds it in the set.
            base.Add(toneData);
            // From here on each change to this curve triggers aggregate recalculation;
            // RemoveCurve(ToneData) undoes this subscription.
            toneData.ToneDataChanged += ToneDataToneDataChanged;
            if (this.ToneDataAdded != null) this.ToneDataAdded(this, toneData);
            if (this.DataSetChanged != null) this.DataSetChanged();
        }

        /// <summary>
        /// Handles the ToneDataChanged event of the ToneData.
        /// </summary>
        /// <param name="sender">The tone data that changed.</param>
        /// <param name="changeType">The kind of change.</param>
        /// <param name="tonePoint">The tone point concerned.</param>
        private void ToneDataToneDataChanged(ToneData sender, ToneDataChangeType changeType, TonePoint tonePoint)
        {
            // Air and Insert curves both feed the air conduction aggregates, CPT included. Bone
            // changes skip CPT and the air PTA. Any other conduction type recalculates nothing,
            // but the events below are still raised.
            if (sender.Conduction == ConductionTypes.Air || sender.Conduction == ConductionTypes.Insert)
            {
                this.RecalculateCPT(sender.Earside);
                this.RecalculatePTA_AC(sender.Earside);
                this.RecalculateRoser(sender.Earside);
            }
            else if (sender.Conduction == ConductionTypes.Bone)
            {
                this.RecalculatePTA_BC(sender.Earside);
                this.RecalculateRoser(sender.Earside);
            }

            // Set-level events come after recalculation, so their handlers can read values that
            // already include the change.
            if (this.ToneDataSetChanged != null)
                this.ToneDataSetChanged(this, sender.Conduction, sender.Earside, sender.SubMeasurementtype);

            if (this.DataSetChanged != null) this.DataSetChanged();

            // At most one of the three point events fires, chosen by changeType; a change type
            // other than these three raises none of them.
            if (changeType == ToneDataChangeType.Removed)
                if (this.TonePointRemoved != null)
                    this.TonePointRemoved(sender, tonePoint);

            if (changeType == ToneDataChangeType.Added)
                if (this.TonePointAdded != null)
                    this.TonePointAdded(sender, tonePoint);

            if (changeType == ToneDataChangeType.Changed)
                if (this.TonePointChanged != null)
                    this.TonePointChanged(sender, tonePoint);
        }

        /// <summary>
        /// Removes the tone data curve holding the specified threshold.
        /// </summary>
        /// <param name="earSide"></param>
        /// <param name="frequency"></param>
        /// <param name="intensity"></param>
        /// <param name="conductionType"></param>
        public bool RemoveCurve(EarSide earSide, int frequency, int intensity, ConductionTypes conductionType)
        {
            // Candidates are curves on this ear holding a threshold at exactly this frequency and
            // intensity. The query is deferred, so FindThreshold runs again for Count and for
            // FirstOrDefault.
            var toneData = this.Where(n => n.Earside == earSide && n.FindThreshold(frequency, intensity) != null);
            // Conduction only breaks ties: with a single candidate it is used whatever its
            // conduction, and with several where none matches conductionType, nothing is removed.
            if (toneData.Count() > 1)
            {
                toneData = toneData.Where(n => n.Conduction == conductionType);
            }

            var td = toneData.FirstOrDefault();
            // If nothing matches, false is returned and no events are raised on this path.
            return td != null && RemoveCurve(td);
        }

        /// <summary>
        /// Scans every curve that matches ear, conduction, sub-measurement type and threshold
        /// condition, and takes the masked or unmasked intensity of points at this exact frequency
        /// whose status equals thresholdStatus. The scan does not stop at a match, so the last
        /// matching point across all curves wins; if nothing matches, double.MinValue is returned.
        /// </summary>
        public double GetIntensity(EarSide earSide, ConductionTypes conductionType, ThresholdStatus thresholdStatus, SubMeasurementTypes subMeasurementTypes, THCondidtion tHCondidtion, bool masked, double frequency)
        {
            var intensity = Double.MinValue;

            var toneDatas = this.Where(q => q.Earside == earSide && q.Conduction == conductionType && q.SubMeasurementtype == subMeasurementTypes && q.THCondition == tHCondidtion).ToList();

            if (masked)
            {
                foreach (var tp in toneDatas)
                {
                    foreach (var td in tp.Curve)
                    {
                        if (td.Frequency == frequency)
                        {
                            if (td.MaskedThresholdStatus == thresholdStatus)
                            {
                                intensity = td.MaskedThersholdIntensity;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var tp in toneDatas)
                {
                    foreach (var td in tp.Curve)
                    {
                        if (td.Frequency == frequency)
                        {
                            if (td.UmaskedThresholdStatus == thresholdStatus)
                            {
                                intensity = td.UnmaskedIntensity;
                            }
                        }
                    }
                }
            }

            return intensity;
        }

        /// <summary>
        /// Looks only at Manual curves and returns the first point, in list and curve order, at
        /// this frequency whose unmasked status is Response or NoResponse. Masked thresholds are
        /// ignored. The no-match result is int.MinValue widened to double (-2147483648), not
        /// double.MinValue, so callers must test against that value.
        /// </summary>
        public double GetIntensity(EarSide earSide, ConductionTypes conductionType, double frequency)
        {
            var toneDatas = this.Where(q => q.Earside == earSide 
            && q.Conduction == conductionType
            && q.SubMeasurementtype == SubMeasurementTypes.Manual).ToList();


            foreach (var tp in toneDatas)
            {
                foreach (var td in tp.Curve)
                {
                    if (td.Frequency == frequency)
                    {
                        if (td.HasUnmaskedThreshold)
                        {
                            if (td.UmaskedThresholdStatus == ThresholdStatus.Response || td.UmaskedThresholdStatus == ThresholdStatus.NoResponse)
                                return td.UnmaskedIntensity;
                        }
                    }
                }
            }

            return int.MinValue;
        }

        /// <summary>
        /// Removes the specified tone data curve.
        /// </summary>
        /// <param name="toneData">The tone data.</param>
        public bool RemoveCurve(ToneData toneData)
        {
            // A null argument still raises DataSetChanged and then returns false.
            if (toneData != null)
            {
                // Unsubscribing first keeps later edits to the detached curve from recalculating
                // this set.
                toneData.ToneDataChanged -= ToneDataToneDataChanged;
                Remove(toneData);
                // Removal events fire before the recalculation below, so their handlers still see
                // the old PTA and CPT values, and the change events for the new values follow.
                if (this.ToneDataRemoved != null) this.ToneDataRemoved(this, toneData);
                if (this.DataSetChanged != null) this.DataSetChanged();
                // All four aggregates are recomputed because the removed curve may have fed any of
                // them.
                this.RecalculateCPT(toneData.Earside);
                this.RecalculatePTA_AC(toneData.Earside);
                this.RecalculatePTA_BC(toneData.Earside);
                this.RecalculateRoser(toneData.Earside);
                return true;
            }
            if (this.DataSetChanged != null) this.DataSetChanged(); 
            return false;
        }

        /// <summary>
        /// Restores the tone data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void RestoreData(ToneDataSet data)
        {
            // Curves are taken over by reference rather than copied, so data still holds the same
            // objects afterwards. ResetEvent is called on each curve before Add subscribes this
            // set, and Add raises ToneDataAdded and DataSetChanged once per curve.
            for (int i = 0; i < data.Count; i++)
            {
                data[i].ResetEvent();    
                this.Add(data[i]);
            }
        }

        /// <summary>
        /// Removes a threshold from one of the tone data curves
        /// </summary>
        /// <param name="earSide"></param>
        /// <param name="frequency"></param>
        /// <param name="intensity"></param>
        /// <param name="conductionType"></param>
        /// <returns></returns>
        public bool RemoveThreshold(EarSide earSide, int frequency, int intensity, ConductionTypes conductionType)
        {
            // The curve is chosen the same way as in RemoveCurve(EarSide, ...): ear plus exact
            // threshold match, with conduction used only to break a tie among several candidates.
            var toneData = this.Where(n => n.Earside == earSide && n.FindThreshold(frequency, intensity) != null);
            if (toneData.Count() > 1)
            {
                toneData = toneData.Where(n => n.Conduction == conductionType);
            }

            var td = toneData.FirstOrDefault();
            if (td != null)
            {
                td.DeleteThreshold(frequency, intensity);
                // A curve left with no points is dropped entirely; RemoveCurve then unsubscribes
                // it and already recalculates once.
                if (td.Curve.Count < 1)
                {
                    this.RemoveCurve(td);
                }

                // Recalculation here runs whether or not the curve was dropped. PTA and CPT events
                // fire only for changed values, except that CPTChanged fires on every call for an
                // ear with no air curves.
                RecalculateCPT(earSide);
                this.RecalculatePTA_AC(earSide);
                this.RecalculatePTA_BC(earSide);
                this.RecalculateRoser(earSide);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes a point on a tone data curve.
        /// </summary>
        /// <param name="TonePoint"></param>
        public bool RemoveThreshold(TonePoint TonePoint)
        {
            // The owning curve is found through Curve.Contains, so the match depends on TonePoint
            // equality. This overload and the masked one neither drop an emptied curve nor
            // recalculate anything themselves, unlike the ear-based overload.
            var td = this.FirstOrDefault(n => n.Curve.Contains(TonePoint));
            if (td == null) return false;
            td.DeleteThreshold(TonePoint.Frequency, TonePoint.Intensity);
            return true;
        }

        /// <summary>
        /// Deletes a point on a tone data curve.
        /// </summary>
        /// <param name="TonePoint"></param>
        /// <param name="Masked"></param>
        public bool RemoveThreshold(TonePoint TonePoint, Boolean Masked)
        {
            var td = this.FirstOrDefault(n => n.Curve.Contains(TonePoint));
            if (td == null)
                return false;

            // Same lookup as the overload above; the Masked flag is passed on to DeleteThreshold
            // to select which threshold of the point is deleted.
            td.DeleteThreshold(TonePoint.Frequency, TonePoint.Intensity, Masked);

            return true;
        }

        /// <summary>
        /// Sets the frequencies which should be used to calculate the PTA.
        /// </summary>
        public IEnumerable<int> SetFletcherFrequencies_AC
        {
            get { return this.fletcherFrequencies_AC; }
            // Assigning the list recalculates the air PTA for Left and Right; the Both entry is
            // not refreshed here.
            set { this.fletcherFrequencies_AC = value; RecalculatePTA_AC(EarSide.Left); RecalculatePTA_AC(EarSide.Right); }
        }

        public IEnumerable<int> SetFletcherFrequencies_BC
        {
            get { return this.fletcherFrequencies_BC; }
            // Recalculating the bone PTA for each ear can also transfer a value to the other ear,
            // so assigning this list can raise PTA_BC_Changed for either side.
            set { this.fletcherFrequencies_BC = value; RecalculatePTA_BC(EarSide.Left); RecalculatePTA_BC(EarSide.Right); }
        }

        /// <summary>
        /// Gets the CPT value of an ear
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public double GetCPTValue(EarSide earSide)
        {
            // Recomputing before reading keeps the result current without callers having to
            // trigger recalculation, but the getter can raise CPTChanged as a side effect.
            this.RecalculateCPT(earSide);
            return this.cptValues[earSide];
        }

        /// <summary>
        /// Gets the PTA value of an ear
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public double GetPTA_AC_Value(EarSide earSide)
        {
            // Same recompute-then-read pattern as GetCPTValue; PTA_AC_Changed fires here if the
            // value moved.
            this.RecalculatePTA_AC(earSide);
            return this.pta_AC_Values[earSide];
        }

        /// <summary>
        /// Gets the PTA value of an ear
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public double GetPTA_BC_Value(EarSide earSide)
        {
            // The recompute may return another ear's value when RecalculatePTA_BC transfers it, so
            // this can be non-MinValue for an ear without bone thresholds of its own.
            this.RecalculatePTA_BC(earSide);
            return this.pta_BC_Values[earSide];
        }

        /// <summary>
        /// Roser Calculation
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public double Roser(EarSide earSide)
        {
            // The first Manual air, insert and bone curve of the ear is used, and any of them may
            // be null when missing; only their combination is passed on.
            var airData = this.FirstOrDefault(n => n.Earside == earSide && n.SubMeasurementtype == SubMeasurementTypes.Manual && n.Conduction == ConductionTypes.Air);
            var crossData = this.FirstOrDefault(n => n.Earside == earSide && n.SubMeasurementtype == SubMeasurementTypes.Manual && n.Conduction == ConductionTypes.Insert);
            var boneData = this.FirstOrDefault(n => n.Earside == earSide && n.SubMeasurementtype == SubMeasurementTypes.Manual && n.Conduction == ConductionTypes.Bone);

            return BonningHausRoser.Roser(airData, crossData, boneData);
        }

        /// <summary>
        /// Recalculates the Roser Value
        /// </summary>
        /// <param name="earSide"></param>
        private void RecalculateRoser(EarSide earSide)
        {
            // Unlike PTA and CPT there is no cache: the value is computed only when someone
            // subscribes, and the event fires on every recalculation, changed or not.
            if (this.Roser_Changed != null)
                this.Roser_Changed(earSide, Roser(earSide));
        }

        /// <summary>
        /// Recalculates the CPT Value
        /// </summary>
        /// <param name="earSide"></param>
        private void RecalculateCPT(EarSide earSide)
        {
            // Only Manual air and insert curves of this ear count towards CPT.
            var toneDatas = this.Where(Q => ((Q.Conduction == ConductionTypes.Air || Q.Conduction == ConductionTypes.Insert) && Q.SubMeasurementtype == SubMeasurementTypes.Manual && Q.Earside == earSide)).ToList();

            // With no such curves the cache resets to double.MinValue and CPTChanged fires
            // unconditionally, even if the value was already MinValue. The key is always present
            // for the three preset sides, so the Add branch is reached only for any other EarSide
            // value.
            if (toneDatas.Count == 0)
            {
                if (this.cptValues.ContainsKey(earSide))
                    this.cptValues[earSide] = double.MinValue;
                else
                    this.cptValues.Add(earSide, double.MinValue);
                if (this.CPTChanged != null)
                    this.CPTChanged(earSide, double.MinValue);
                return;
            }
            // Flattens all points of those curves and keeps only the four CPT frequencies; the
            // query is lazy and is re-evaluated by each GetIntensity call below.
            var earTonePoints = toneDatas.SelectMany(data => data.Curve, (data, point) => new { data, point }).Where(d => d.point.Frequency == 500 || d.point.Frequency == 1000 || d.point.Frequency == 2000 || d.point.Frequency == 4000).Select(d => d.point);

            var cptAMA = new CPT_AMA();

            // The CPT is the sum of the four per-frequency indexes, and a missing frequency
            // contributes 0, so a partial audiogram still yields a number. For example, indexes 2,
            // 5, 0 and 0 give a CPT of 7 when only 500 and 1000 Hz were measured.
            double cptAUD_Value = 0;

            cptAUD_Value += GetIntensity(earTonePoints, 500, cptAMA);
            cptAUD_Value += GetIntensity(earTonePoints, 1000, cptAMA);
            cptAUD_Value += GetIntensity(earTonePoints, 2000, cptAMA);
            cptAUD_Value += GetIntensity(earTonePoints, 4000, cptAMA);

            // The early return skips both the cache write and CPTChanged when the sum is
            // unchanged.
            if (this.cptValues[earSide] == cptAUD_Value) return;
            this.cptValues[earSide] = cptAUD_Value;

            if (this.CPTChanged != null)
                this.CPTChanged(earSide, cptAUD_Value);
        }

        /// <summary>
        /// Per frequency, any masked threshold takes priority: the lowest masked intensity among
        /// all points there is converted through CPT_AMA. Otherwise the lowest unmasked intensity
        /// is used, and 0 is returned when the frequency has no threshold. For example, masked 50
        /// plus unmasked 30 at 1000 Hz uses 50.
        /// </summary>
        private double GetIntensity(IEnumerable<TonePoint> list, int frequency, CPT_AMA cptama)
        {
            if (list.Any(Q => Q.Frequency == frequency && Q.HasMaskedThreshold))
            {
                return cptama.GetIndex(frequency, list.Where(Q => Q.Frequency == frequency && Q.HasMaskedThreshold).Min(P => P.MaskedThersholdIntensity));
            }
            if (list.Any(Q => Q.Frequency == frequency && Q.HasUnmaskedThreshold))
            {
                return cptama.GetIndex(frequency, list.Where(Q => Q.Frequency == frequency).Min(P => P.UnmaskedIntensity));
            }
            return 0;
        }
        /// <summary>
        /// Recalculates the pta value for an ear
        /// </summary>
        /// <param name="earSide"></param>
        private void RecalculatePTA_AC(EarSide earSide)
        {
            var pta = CalculatePTA_AC_Value(earSide);

            // Exact double equality is enough here because both sides come from the same
            // calculation; double.MinValue compares equal to itself, so a repeated no-value result
            // stays silent.
            if (pta == this.pta_AC_Values[earSide]) return;

            this.pta_AC_Values[earSide] = pta;

            if (this.PTA_AC_Changed != null)
                this.PTA_AC_Changed(earSide, pta);
        }

        /// <summary>
        /// Recalculates the pta value for an ear
        /// </summary>
        /// <param name="earSide"></param>
        private void RecalculatePTA_BC(EarSide earSide)
        {
            // Any side other than Right, Both included, maps to Right as the other ear.
            EarSide anotherEarSide = earSide == EarSide.Right ? EarSide.Left : EarSide.Right;

            var pta = CalculatePTA_BC_Value(earSide);
            var otherPta = CalculatePTA_BC_Value(anotherEarSide);

            // does not have a pta value
            bool transfer = false;
            // Transfer out: this ear has a bone PTA, the other has none, and TransferToOtherEar
            // allows it, so the other ear's cached value is set to this ear's PTA. The transfer
            // flag stops the reset step further down from clearing it again.
            if (pta != double.MinValue && otherPta == double.MinValue && TransferToOtherEar(earSide))
            {
                transfer = true;
                if (pta != this.pta_BC_Values[anotherEarSide])
                {
                    this.pta_BC_Values[anotherEarSide] = pta;

                    if (this.PTA_BC_Changed != null)
                        this.PTA_BC_Changed(anotherEarSide, pta);
                }
            }

            // Transfer in, the mirror case: this ear has no PTA but the other does and may share
            // it. If the cached value already equals it, the method returns without touching the
            // other ear.
            if (pta == double.MinValue && otherPta != double.MinValue && TransferToOtherEar(anotherEarSide))
            {
                if (otherPta == this.pta_BC_Values[earSide]) return;
                this.pta_BC_Values[earSide] = otherPta;

                if (this.PTA_BC_Changed != null)
                    this.PTA_BC_Changed(earSide, otherPta);
            }
            else
            {
                // Normal case: store this ear's own PTA, which may be double.MinValue.
                if (pta != this.pta_BC_Values[earSide])
                {
                    this.pta_BC_Values[earSide] = pta;

                    if (this.PTA_BC_Changed != null)
                        this.PTA_BC_Changed(earSide, pta);
                }

                // If the other ear holds only a transferred value that no longer applies (it has
                // no PTA of its own and no transfer happened in this call), that value is reset to
                // double.MinValue and announced. For example, deleting the last bone threshold
                // that allowed the transfer clears the copied value.
                if (otherPta == double.MinValue && this.pta_BC_Values[anotherEarSide] != double.MinValue && transfer == false)
                {
                    this.pta_BC_Values[anotherEarSide] = otherPta;

                    if (this.PTA_BC_Changed != null)
                        this.PTA_BC_Changed(anotherEarSide, otherPta);
                }
            }
        }

        /// <summary>
        /// Calculates the PTA value for the ear based on the data set thresholds
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        private double CalculatePTA_BC_Value(EarSide earSide)
        {
            // Each Fletcher frequency needs a qualifying point, and the PTA is their plain mean.
            // For example, frequencies 500, 1000 and 2000 with values 20, 30 and 40 give
            // (20+30+40)/3 = 30. If any frequency is missing, the result is double.MinValue rather
            // than a partial average.
            var toneDatas = this.GetTonePointsForPTA_BC(earSide);

            if (!this.fletcherFrequencies_BC.Any()) return double.MinValue;

            double tempPTA = 0;
            foreach (int frequency in this.fletcherFrequencies_BC)
            {
                // The loop variable is copied into a local before the lambda uses it.
                var frequ = frequency;
                var listItem = toneDatas.FirstOrDefault(q => q.Frequency == frequ);
                if (listItem == null) return double.MinValue;
                tempPTA += listItem.GetMostValuableIntensity();
            }

            tempPTA /= this.fletcherFrequencies_BC.Count();

            return tempPTA;
        }

        /// <summary>
        /// Calculates the PTA value for the ear based on the data set thresholds
        /// </summary>
        /// <param name="earSide"></param>
        /// <returns></returns>
        private double CalculatePTA_AC_Value(EarSide earSide)
        {
            // Same averaging as the bone PTA but over the air Fletcher list, using points from
            // Manual air and insert curves; one missing frequency yields double.MinValue.
            var toneDatas = this.GetTonePointsForPTA_AC(earSide);

            if (!this.fletcherFrequencies_AC.Any()) return double.MinValue;

            double tempPTA = 0;
            foreach (int frequency in this.fletcherFrequencies_AC)
            {
                var frequ = frequency;
                var listItem = toneDatas.FirstOrDefault(q => q.Frequency == frequ);
                if (listItem == null) return double.MinValue;
                tempPTA += listItem.GetMostValuableIntensity();
            }

            tempPTA /= this.fletcherFrequencies_AC.Count();

            return tempPTA;
        }

        /// <summary>
        /// Determines whether the bone conduction PTA of the specified ear can be transferred to the other ear.
        /// </summary>
        /// <param name="earSide">Side of the ear.</param>
        /// <returns>
        ///   <c>true</c> if the value can be transferred to the other ear; otherwise, <c>false</c>.
        /// </returns>
        private bool TransferToOtherEar(EarSide earSide)
        {
            // The bone PTA of earSide may be shared only when all three checks pass. First, the
            // other ear has no bone point with any Response. Second, earSide has no masked
            // Response. Third, every bone Fletcher frequency on earSide has an unmasked Response.
            // Unlike the PTA point selection, this does not filter on sub-measurement type.
            var otherEarSide = earSide == EarSide.Right ? EarSide.Left : EarSide.Right;
            var toneDatas = this.Where(n => n.Earside == earSide && n.Conduction == ConductionTypes.Bone).ToList();
            var toneDatasOther = this.Where(n => n.Earside == otherEarSide && n.Conduction == ConductionTypes.Bone).ToList();

            foreach (var toneData in toneDatasOther)
            {
                if (toneData.Curve.Where(q => q.HasMaskedThreshold && q.MaskedThresholdStatus == ThresholdStatus.Response || (q.HasUnmaskedThreshold && q.UmaskedThresholdStatus == ThresholdStatus.Response)).ToList().Count > 0)
                    return false;
            }

            foreach (var toneData in toneDatas)
            {
                if (toneData.Curve.Where(q => q.HasMaskedThreshold && q.MaskedThresholdStatus == ThresholdStatus.Response).ToList().Count > 0)
                    return false;
            }

            // Frequencies are struck off as unmasked responses are found; any left over block the
            // transfer. An empty Fletcher list trivially passes this check, but its PTA is already
            // double.MinValue, so no transfer follows.
            var listFrequency = fletcherFrequencies_BC.ToList();

            foreach (var toneData in toneDatas)
            {
                foreach (var tp in toneData.Curve.Where(q => fletcherFrequencies_BC.Contains((int)q.Frequency) && q.HasUnmaskedThreshold && q.UmaskedThresholdStatus == ThresholdStatus.Response).ToList())
                {
                    // The point's frequency is a double and the list holds ints, so matching
                    // relies on whole-number frequencies.
                    listFrequency.RemoveAll(n => n == tp.Frequency);
                }

            }
            return listFrequency.Count == 0;
        }

        /// <summary>
        /// Gets the tone points for PT a_ BC.
        /// </summary>
        /// <param name="earSide">Side of the ear.</param>
        /// <returns></returns>
        private List<TonePoint> GetTonePointsForPTA_BC(EarSide earSide)
        {
            // Builds at most one point per Fletcher frequency from the ear's Manual bone curves,
            // keeping only points with a Response.
            var toneDatas = this.Where(n => n.Earside == earSide && n.SubMeasurementtype == SubMeasurementTypes.Manual && n.Conduction == ConductionTypes.Bone).ToList();

            List<TonePoint> tonePoints = new List<TonePoint>();

            foreach (var toneData in toneDatas)
            {
                foreach (var tp in toneData.Curve.Where(q => fletcherFrequencies_BC.Contains((int)q.Frequency) && ((q.HasMaskedThreshold && q.MaskedThresholdStatus == ThresholdStatus.Response) || (q.HasUnmaskedThreshold && q.UmaskedThresholdStatus == ThresholdStatus.Response))).ToList())
                {
                    // Tie-break among curves at the same frequency: a masked threshold beats an
                    // unmasked one, and between two of the same kind the lower intensity wins. For
                    // example, an existing unmasked 40 dB is replaced by a masked 50 dB, and a
                    // masked 50 dB is replaced by a masked 45 dB.
                    if (tonePoints.Where(q => q.Frequency == tp.Frequency).Count() > 0)
                    {
                        var tonePoint = tonePoints.FirstOrDefault(q => q.Frequency == tp.Frequency);
                        // A point that has both thresholds counts as masked here, so once one is
                        // stored, no later point with an unmasked threshold replaces it.
                        if (tonePoint.HasMaskedThreshold && tp.HasUnmaskedThreshold)
                        {
                            continue;
                        }
                        else if (tonePoint.HasUnmaskedThreshold && tp.HasMaskedThreshold)
                        {
                            tonePoints.Remove(tonePoint);
                            tonePoints.Add(tp);
                        }
                        else if (tonePoint.HasMaskedThreshold && tp.HasMaskedThreshold)
                        {
                            if (tonePoint.MaskedThersholdIntensity > tp.MaskedThersholdIntensity)
                            {
                                tonePoints.Remove(tonePoint);
                                tonePoints.Add(tp);
                            }
                        }
                        else if (tonePoint.HasUnmaskedThreshold && tp.HasUnmaskedThreshold)
                        {
                            if (tonePoint.UnmaskedIntensity > tp.UnmaskedIntensity)
                            {
                                tonePoints.Remove(tonePoint);
                                tonePoints.Add(tp);
                            }
                        }
                    }
                    else
                    {
                        tonePoints.Add(tp);
                    }
                }
            }
            return tonePoints;
        }

        /// <summary>
        /// Gets the tone points for PTA.
        /// </summary>
        /// <returns></returns>
        /// <param name="earSide">Side of the ear.</param>
        public List<TonePoint> GetTonePointsForPTA_AC(EarSide earSide)
        {
            // Same selection and tie-break rules as GetTonePointsForPTA_BC, applied to Manual air
            // and insert curves and the air Fletcher list; insert and air points at one frequency
            // compete for a single slot.
            var toneDatas = this.Where(n => n.Earside == earSide && n.SubMeasurementtype == SubMeasurementTypes.Manual && (n.Conduction == ConductionTypes.Air || n.Conduction == ConductionTypes.Insert)).ToList();

            List<TonePoint> tonePoints = new List<TonePoint>();

            foreach (var toneData in toneDatas)
            {
                foreach (var tp in toneData.Curve.Where(q => fletcherFrequencies_AC.Contains((int)q.Frequency) && ((q.HasMaskedThreshold && q.MaskedThresholdStatus == ThresholdStatus.Response) || (q.HasUnmaskedThreshold && q.UmaskedThresholdStatus == ThresholdStatus.Response))).ToList())
                {
                    if (tonePoints.Where(q => q.Frequency == tp.Frequency).Count() > 0)
                    {
                        var tonePoint = tonePoints.FirstOrDefault(q => q.Frequency == tp.Frequency);
                        if (tonePoint.HasMaskedThreshold && tp.HasUnmaskedThreshold)
                        {
                            continue;
                        }
                        else if (tonePoint.HasUnmaskedThreshold && tp.HasMaskedThreshold)
                        {
                            tonePoints.Remove(tonePoint);
                            tonePoints.Add(tp);
                        }
                        else if (tonePoint.HasMaskedThreshold && tp.HasMaskedThreshold)
                        {
                            if (tonePoint.MaskedThersholdIntensity > tp.MaskedThersholdIntensity)
                            {
                                tonePoints.Remove(tonePoint);
                                tonePoints.Add(tp);
                            }
                        }
                        else if (tonePoint.HasUnmaskedThreshold && tp.HasUnmaskedThreshold)
                        {
                            if (tonePoint.UnmaskedIntensity > tp.UnmaskedIntensity)
                            {
                                tonePoints.Remove(tonePoint);
                                tonePoints.Add(tp);
                            }
                        }
                    }
                    else
                    {
                        tonePoints.Add(tp);
                    }
                }
            }
            return tonePoints;
        }

        /// <summary>
        /// Copies the bone data to other ear.
        /// </summary>
        public void CopyBoneDataToOtherEar()
        {
            // Clones are collected first and added afterwards; adding inside the first loop would
            // grow Count and clone the new copies too.
            List<ToneData> copiedTonedata = new List<ToneData>();

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Conduction == ConductionTypes.Bone)
                {
                    // The copy drops masking, as the clone method's name indicates, and gets
                    // ResetEvent before Add subscribes this set to it. The originals stay in
                    // place, so each bone curve then exists on both ears.
                    var newData = (ToneData)this[i].CloneWithNoMasking();
                    newData.ResetEvent();
                    // Only Left and Right are swapped; a curve with any other side, Both included,
                    // is copied with its side unchanged.
                    if (newData.Earside == EarSide.Right)
                    {
                        newData.Earside = EarSide.Left;
                    }
                    else if (newData.Earside == EarSide.Left)
                    {
                        newData.Earside = EarSide.Right;
                    }
                    copiedTonedata.Add(newData);
                }
            }
            for (int i = 0; i < copiedTonedata.Count; i++)
            {
                // Each Add raises ToneDataAdded and DataSetChanged, and the final call below
                // raises DataSetChanged once more after all copies are in.
                this.Add(copiedTonedata[i]);
            }

            if (this.DataSetChanged != null)
                this.DataSetChanged();
        }


        /// <summary>
        /// Resets all events.
        /// </summary>
        public void ResetEvents()
        {
            // Detaches subscribers from the listed events of the set, then calls ResetEvent on
            // every curve held in the set.
            this.PTA_AC_Changed = null;
            this.CPTChanged = null;
            this.ToneDataAdded = null;
            this.ToneDataRemoved = null;
            this.Roser_Changed = null;

            foreach (var toneData in this)
            {
                toneData.ResetEvent();
            }
        }

        #endregion
    }
}
