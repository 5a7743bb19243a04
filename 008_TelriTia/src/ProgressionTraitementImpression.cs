/*
 * Defines one ProgressionTraitement subclass for each stage of the processing, so that a receiver
 * can tell the stage from the type of the report. Every constructor passes its step counts and
 * details straight to the three-argument base constructor. Three of the subclasses add a
 * UseMarquee flag, and one of them also offers a constructor that takes only the details text.
 */
namespace TelriTia
{
    /// <summary>
    /// Adds no state; only the type separates it from the base report.
    /// </summary>
    public class ProgressionTraitementPreparationImages : ProgressionTraitement {

        public ProgressionTraitementPreparationImages(
			int stepCount,
			int stepCurrent,			
			string details
		)
			: base(stepCount, stepCurrent, details) {
        }  
    }

    public class ProgressionTraitementTransfertImages : ProgressionTraitement {

        public ProgressionTraitementTransfertImages(
			int stepCount,
			int stepCurrent,
			string details
		)
			: base(stepCount, stepCurrent, details) {

        }
    }

    public class ProgressionTraitementImpression : ProgressionTraitement {

        public ProgressionTraitementImpression(
			int stepCount,
			int stepCurrent,
			string details
		)
			: base(stepCount, stepCurrent, details) {

        }
    }

    public class ProgressionTraitementGenerationArchive : ProgressionTraitement {

        /// <summary>
        /// Plain flag that nothing in this class reads or changes after construction.
        /// </summary>
        private bool _useMarquee;

        public bool UseMarquee {
            get {
                return _useMarquee;
            }
            set {
                _useMarquee = value;
            }
        }

        public ProgressionTraitementGenerationArchive(
			int stepCount,
			int stepCurrent,
			string details
		)
			: base(stepCount, stepCurrent, details) {

        }
    }

    public class ProgressionTraitementCopieArchiveSurMedia : ProgressionTraitement {

        private bool _useMarquee;

        public bool UseMarquee {
            get {
                return _useMarquee;
            }
            set {
                _useMarquee = value;
            }
        }

        public ProgressionTraitementCopieArchiveSurMedia(
			int stepCount,
			int stepCurrent,
			string details
		)
			: base(stepCount, stepCurrent, details) {

        }
    }
    public class ProgressionTraitementCreationCommande : ProgressionTraitement {

        private bool _useMarquee;

        public bool UseMarquee {
            get {
                return _useMarquee;
            }
            set {
                _useMarquee = value;
            }
        }

        public ProgressionTraitementCreationCommande(
			int stepCount,
			int stepCurrent,
			string details
		)
			: base(stepCount, stepCurrent, details) {
            // Sets false explicitly, the same value the field already has by default.
            this._useMarquee = false;
        }
        public ProgressionTraitementCreationCommande(
		    string details
		)
            : base(0,1,details) {
            this._useMarquee = true;
        }
    }
}
