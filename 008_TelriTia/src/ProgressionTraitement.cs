/*
 * Holds one progress report for a multi-step job: overall step counters, optional fine and
 * sub-step counters, two detail texts, an optional rate with its unit, and an untyped payload.
 * Apart from this plain settable state, static helpers format a raw rate as scaled text with a
 * unit prefix, and turn a duration in days into an h:mm:ss string. rate gets the number of scales
 * and the divisor from rateUnitInfo, divides down, and then gets the matching suffix from
 * rateUnit.
 */
using System;
using System.Windows.Media.Animation;

namespace TelriTia {
    public class ProgressionTraitement {

        private int _stepCount;
        private int _stepCurrent;
        /// <summary>
        /// The fine counters use -1 to mean unset, and they are long where the step counters are
        /// int.
        /// </summary>
        private long _stepFineCount = -1;
        private long _stepFineCurrent = -1;
        private long _stepOffsetCurrent = 0;
        /// <summary>
        /// A sub-step count of -1 means there are no sub-steps; hasSubStep tests for a count above
        /// zero.
        /// </summary>
        private int _subStepCount = -1;
        private int _subStepCurrent = -1;
        private string _details;
        private string _detailsPourcent;
        public int StepCount {
            get {
                return _stepCount;
            }
            set {
                _stepCount = value;
            }
        }
        public int StepCurrent {
            get {
                return _stepCurrent;
            }
            set {
                _stepCurrent = value;
            }
        }
        public long StepFineCount {
            get {
                return _stepFineCount;
            }
            set {
                _stepFineCount = value;
            }
        }
        public long StepFineCurrent {
            get {
                return _stepFineCurrent;
            }
            set {
                _stepFineCurrent = value;
            }
        }
        public long StepOffsetCurrent {
            get {
                return _stepOffsetCurrent;
            }
            set {
                _stepOffsetCurrent = value;
            }
        }
        public string Details {
            get {
                return _details;
            }
            set {
                _details = value;
            }
        }
        public string DetailsPourcent {
            get {
                return _detailsPourcent;
            }
            set {
                _detailsPourcent = value;
            }
        }

        public ProgressionTraitement(
			int stepCount,
			int stepCurrent,
			string details,
			string detailsPourcent
		) {
            StepCount = stepCount;
            StepCurrent = stepCurrent;
            Details = details;
            DetailsPourcent = detailsPourcent;
        }

        public ProgressionTraitement(
            int stepCount,
            int stepCurrent
        )
            : this(stepCount,stepCurrent,"",""){
        }

        public ProgressionTraitement(
            string details,
            string detailsPourcent
        )
            : this(1, 1, details, detailsPourcent) {
        }

        public ProgressionTraitement(
            int stepCount,
            int stepCurrent,
            string details
        )
            : this(stepCount, stepCurrent, details, "") {
        }

        private double m_rate = 0;
        /// <summary>
        /// Two rates are kept: one for display and one for time estimation. hasRate looks only at
        /// the unit, not at either value.
        /// </summary>
        private double m_rateForTimeEstimation = 0;
        private StepRateUnit m_rateUnit = StepRateUnit.None;

        public bool hasRate {
            get {
                return m_rateUnit != StepRateUnit.None;
            }
        }

        public double RateForTimeEstimation {
            get { return m_rateForTimeEstimation; }
            set { m_rateForTimeEstimation = value;}
        }

        public double RateForDisplay {
            get { return m_rate;}
            set { m_rate  = value;}
        }

        public StepRateUnit RateUnit {
            get { return m_rateUnit; }
            set { m_rateUnit = value;}
        }


        public bool hasSubStep {
            get {
                return _subStepCount > 0;
            }
        }

        public int SubStepCount {
            get {
                return _subStepCount;
            }
            set {
                _subStepCount = value;
            }
        }

        public int SubStepCurrent {
            get {
                return _subStepCurrent;
            }
            set {
                _subStepCurrent = value;
            }
        }

        public void SubStepReset() {
            _subStepCount = -1;
            // After a reset the current sub-step is 0, while a new report starts at -1.
            _subStepCurrent = 0;
        }

        public object Data {get;set;}


        static public string rate(double stepRate, StepRateUnit unit)
        {
            int iSpeedLimit = 0;
            int cScale;
            double k;
            rateUnitInfo(unit, out cScale, out k);

            // The increment runs before each test, so iSpeedLimit starts at 1 and there are at
            // most cScale-1 divisions. Example: 2,500,000 B/s becomes 2441.4 at scale 2 and 2.38
            // at scale 3, and the loop stops there, giving "2.4 MB/s".
            while ((++iSpeedLimit < cScale) && (stepRate >= k))
            {
                stepRate /= k;
            }
            // ToString("0.0") rounds to one decimal and uses the current culture's decimal
            // separator.
            return stepRate.ToString("0.0") + " " + rateUnit(unit, iSpeedLimit);
        }

        static public void rateUnitInfo(StepRateUnit unit, out int cScale, out double kVal)
        {
            switch(unit)
            {
                // Bytes scale by 1024 up to the M prefix, and images scale by 1000 up to K only.
                // Any other unit throws, None included.
                case StepRateUnit.BytePerSec:
                    cScale = 3;
                    kVal = 1024.0;
                    break;

                case StepRateUnit.ImagePerSec:
                    cScale = 2;
                    kVal = 1000.0;
                    break;

                default:
                    throw (new Exception("rateUnitInfo : unsupported unit"));
            }
        }

        static public string rateUnit( StepRateUnit unit, int iScale)
        {
            string sUnits = "";

            // Scale 1 adds no prefix; any scale other than 1, 2 or 3 throws.
            switch (iScale)
            {
                case 1:
                    break;

                case 2:
                    sUnits += "K";
                    break;

                case 3:
                    sUnits += "M";
                    break;
                default:
                    throw(new Exception("rateUnit : unsupported scale"));
            }
            switch(unit)
            {
                case StepRateUnit.BytePerSec:
                    sUnits += "B/s";
                    break;

                case StepRateUnit.ImagePerSec:
                    sUnits += "Image/s";
                    break;
                default:
                    throw (new Exception("rateUnitInfo : unsupported unit"));
            }

            return sUnits;

           
        }

        /// <summary>
        /// Takes a duration in days. Example: 0.05 days is 4320 s, which gives "00", then "12:00",
        /// then "1:12:00". Seconds are truncated, and hours are not wrapped at 24.
        /// </summary>
        static public string estimatedTime(double ti)
        {
            string s;
            // At first h holds the total seconds; each division by 60 moves it up one unit.
            int h = (int)(ti * 86400);
            int m = h % 60;
            s = m.ToString("00");
            h /= 60;

            m = h % 60;
            s = m.ToString("00") + ":" + s;
            h /= 60;

            s = h.ToString() + ":" + s;

            return s;
        }

    }
}
