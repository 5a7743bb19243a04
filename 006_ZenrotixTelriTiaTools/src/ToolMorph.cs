/*
 * Keeps an original WPF image and a current image with effects applied, and can record the effects
 * as a replayable list of operation names so they can be undone, repeated or applied again. Each
 * Appliquer or Rotation method transforms ImageActuelle through ToolEffects, appends an entry via
 * GestionHistorique and sets a bit in _iCodesEffetsAppliques. Undo and replay rebuild the image
 * from a starting frame by re-running the list inside the private RestaurerEffets, with
 * _bRestaurationEnCours set so that nothing is recorded twice and no change event fires per step.
 * The CloneEffets overloads replay the same list onto other frames or files, optionally crop or
 * rotate, and save the result.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using Zenrotix.Effects;

namespace Zenrotix.TelriTia.Tools
{
	/// <summary>
	/// Both BitmapFrame fields and the handler field are NonSerialized, so a deserialized instance
	/// has null images and no listeners; every Appliquer method then returns at its null check
	/// until ImageOrigine is set again.
	/// </summary>
	[Serializable]
	public class ToolMorph : INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every instance and set to true by the catch blocks below whenever an
		/// OutOfMemoryException is seen; nothing in this class resets it.
		/// </summary>
		public static bool _OUT_OF_MEMORY_EXCEPTION;
		[NonSerialized]
		private BitmapFrame _imgOrigine;
		[NonSerialized]
		private BitmapFrame _imgActuelle;
		/// <summary>
		/// When false, GestionHistorique records nothing and AnnulerDernierEffet and RepeterEffets
		/// do nothing.
		/// </summary>
		private bool _bHistorique;
		private bool _bImageIntermediaire;
		[NonSerialized]
		private PropertyChangedEventHandler h;
		/// <summary>
		/// Entries are either a bare public method name such as "AppliquerSepia" or "Name=value"
		/// such as "AppliquerBrightness=140"; the parsing properties and both RestaurerEffets
		/// methods rely on this format.
		/// </summary>
		private ArrayList _lListeOperationsString;
		/// <summary>
		/// Snapshots of the current image, one per recorded entry, taken only while
		/// _bImageIntermediaire is true.
		/// </summary>
		private ArrayList _lListeImageIntermediaire;
		/// <summary>
		/// Set for the duration of a replay; suppresses recording in GestionHistorique, skips the
		/// undo-and-replace logic in the parameterised effects, and stops the ImageActuelle setter
		/// from raising PropertyChanged.
		/// </summary>
		private bool _bRestaurationEnCours;
		/// <summary>
		/// Bit set of the _I_MODE_* values; each effect ORs its bit in, and a replay resets it to 0
		/// and rebuilds it from the replayed entries.
		/// </summary>
		private uint _iCodesEffetsAppliques;
		private uint _I_MODE_SEPIA = 1U;
		private uint _I_MODE_COULEUR = 2U;
		private uint _I_MODE_NEGATIF = 4U;
		private uint _I_MODE_BLOOM = 8U;
		private uint _I_MODE_RADIALBLUR = 16U;
		private uint _I_MODE_MOTIONBLUR = 32U;
		private uint _I_MODE_BLINDNESS = 64U;
		private uint _I_MODE_ROTATION90 = 128U;
		private uint _I_MODE_ROTATION180 = 256U;
		private uint _I_MODE_ROTATION270 = 512U;
		private uint _I_MODE_NOIRBLANC = 1024U;
		private uint _I_MODE_LIGHTNESS = 2048U;
		private uint _I_MODE_BRIGHTNESS = 4096U;
		private uint _I_MODE_ROTATIONNEW = 8192U;
		/// <summary>
		/// Top bit, not an effect: marks that the image must be rebuilt from the history on the
		/// next ImageActuelle read.
		/// </summary>
		private uint _I_MODE_EFFECTTOREDO = 2147483648U;

		/// <summary>
		/// Lock-free add and remove: the combined delegate is published only if h still holds the
		/// value read, otherwise the loop retries with the newer value, so concurrent subscriptions
		/// are not lost.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler c = h;
				PropertyChangedEventHandler d;
				do
				{
					d = c;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(d, value);
					c = Interlocked.CompareExchange(ref h, value2, d);
				}
				while (c != d);
			}
			remove
			{
				PropertyChangedEventHandler c = h;
				PropertyChangedEventHandler d;
				do
				{
					d = c;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(d, value);
					c = Interlocked.CompareExchange(ref h, value2, d);
				}
				while (c != d);
			}
		}

		/// <summary>
		/// Any exception thrown by a handler is caught and discarded, so an effect call never fails
		/// because of a listener.
		/// </summary>
		public void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (h != null)
			{
				try
				{
					this.h(this, e);
				}
				catch
				{
				}
			}
		}

		public BitmapFrame ImageOrigine
		{
			get { return _imgOrigine; }
			// Writing the fields directly skips the ImageActuelle setter, so no change event fires
			// here; any recorded effects are then replayed onto the new frame via RepeterEffets,
			// which also requires Historique to be true.
			set
			{
				_imgOrigine = value;
				_imgActuelle = _imgOrigine;
				// Application de tous les effets déjà enregistrés ...
				if (_lListeOperationsString.Count > 0)
					RepeterEffets();
			}
		}

		public BitmapFrame ImageActuelle
		{
			get
			{
				// Lazy replay: ApplyEffectsFrom only copies a list and sets the redo bit, and the
				// first read here performs the actual rebuild.
				if ((_iCodesEffetsAppliques & _I_MODE_EFFECTTOREDO) == _I_MODE_EFFECTTOREDO)
					RepeterEffets();
				return _imgActuelle;
			}
			private set
			{
				_imgActuelle = value;
				// During a replay each intermediate image would otherwise raise an event; callers
				// of the replay raise a single one at the end.
				if (!_bRestaurationEnCours)
					OnPropertyChanged(new PropertyChangedEventArgs("ImageActuelle"));
			}
		}

		public bool Historique
		{
			get { return _bHistorique; }
			set
			{
				_bHistorique = value;
				// Switching history off discards the recorded list, so a later undo has nothing to
				// remove even if history is turned back on.
				if (!_bHistorique)
					_lListeOperationsString.Clear();
			}
		}

		public bool ImageIntermediaire
		{
			get { return _bImageIntermediaire; }
			set
			{
				_bImageIntermediaire = value;
				if (!_bImageIntermediaire)
					_lListeImageIntermediaire.Clear();
			}
		}

		#region Etat des Effets

		public bool HistoriqueEstVide
		{
			get { return this._lListeOperationsString.Count == 0; }
		}

		public bool NoirEtBlanc
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_NOIRBLANC) != 0; }
		}

		public bool Rotation_90
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_ROTATION90) != 0; }
		}

		public bool Rotation_180
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_ROTATION180) != 0; }
		}

		public bool Rotation_270
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_ROTATION270) != 0; }
		}

		public bool Rotation_x
		{
			// True if any one of the three fixed-angle rotation bits is set.
			get { return (_iCodesEffetsAppliques & (_I_MODE_ROTATION90 | _I_MODE_ROTATION180 | _I_MODE_ROTATION270)) != 0; }
		}

		public bool Negatif
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_NEGATIF) != 0; }
		}

		public bool Sepia
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_SEPIA) != 0; }
		}

		public bool MasqueCouleur
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_COULEUR) != 0; }
		}

		public bool Bloom
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_BLOOM) != 0; }
		}

		public bool Blindness
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_BLINDNESS) != 0; }
		}

		public bool RadialBlur
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_RADIALBLUR) != 0; }
		}

		public bool MotionBlur
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_MOTIONBLUR) != 0; }
		}

		/// <summary>
		/// These Locked properties always return false.
		/// </summary>
		public bool LightnessLocked
		{
			get { return false; }
		}

		public bool LightnessApplied
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_LIGHTNESS) != 0; }
		}

		public bool BrightnessLocked
		{
			get { return false; }
		}

		public bool BrightnessApplied
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_BRIGHTNESS) != 0; }
		}

		/// <summary>
		/// Tied to the lightness bit: once any lightness entry has been applied, this reports true.
		/// </summary>
		public bool PngRequired
		{
			get { return (_iCodesEffetsAppliques & _I_MODE_LIGHTNESS) != 0; }
		}

		/// <summary>
		/// Reads only the last entry: "AppliquerLightness=35" gives 35; an empty list, a bare name
		/// or another name gives 0. Int32.Parse throws if the text after "=" is not an integer.
		/// </summary>
		public int LightnessValue
		{
			get
			{
				if (_lListeOperationsString == null || _lListeOperationsString.Count <= 0)
					return 0;

				string s = _lListeOperationsString[_lListeOperationsString.Count - 1].ToString();
				if (!s.Contains("="))
					return 0;

				string[] array = s.Split('=');
				if (array[0] != "AppliquerLightness")
					return 0;
				else
					return Int32.Parse(array[1]);
			}
		}

		/// <summary>
		/// Same parse as LightnessValue, returning whether the last entry is a lightness one; the
		/// Brightness and Rotation pairs below follow the same pattern with their own names.
		/// </summary>
		public bool LastIsLightness
		{
			get
			{
				if (_lListeOperationsString == null || _lListeOperationsString.Count <= 0)
					return false;

				string s = _lListeOperationsString[_lListeOperationsString.Count - 1].ToString();
				if (!s.Contains("="))
					return false;

				string[] array = s.Split('=');
				if (array[0] != "AppliquerLightness")
					return false;
				else
					return true;
			}
		}

		public int BrightnessValue
		{
			get
			{
				if (_lListeOperationsString == null || _lListeOperationsString.Count <= 0)
					return 0;

				string s = _lListeOperationsString[_lListeOperationsString.Count - 1].ToString();
				if (!s.Contains("="))
					return 0;

				string[] array = s.Split('=');
				if (array[0] != "AppliquerBrightness")
					return 0;
				else
					return Int32.Parse(array[1]);
			}
		}

		public bool LastIsBrightness
		{
			get
			{
				if (_lListeOperationsString == null || _lListeOperationsString.Count <= 0)
					return false;

				string s = _lListeOperationsString[_lListeOperationsString.Count - 1].ToString();
				if (!s.Contains("="))
					return false;

				string[] array = s.Split('=');
				if (array[0] != "AppliquerBrightness")
					return false;
				else
					return true;
			}
		}

		public bool RotationNewLocked
		{
			get { return false; }
		}

		public int RotationNewValue
		{
			get
			{
				if (_lListeOperationsString == null || _lListeOperationsString.Count <= 0)
					return 0;

				string s = _lListeOperationsString[_lListeOperationsString.Count - 1].ToString();
				if (!s.Contains("="))
					return 0;

				string[] array = s.Split('=');
				if (array[0] != "AppliquerRotation")
					return 0;
				else
					return Int32.Parse(array[1]);
			}
		}

		public bool LastIsRotationNew
		{
			get
			{
				if (_lListeOperationsString == null || _lListeOperationsString.Count <= 0)
					return false;

				string s = _lListeOperationsString[_lListeOperationsString.Count - 1].ToString();
				if (!s.Contains("="))
					return false;

				string[] array = s.Split('=');
				if (array[0] != "AppliquerRotation")
					return false;
				else
					return true;
			}
		}

		public ArrayList ListeEffetsString
		{
			get { return _lListeOperationsString; }
		}

		#endregion
		#region Constructeurs

		/// <summary>
		/// The lists are created before Historique and ImageIntermediaire are set because those
		/// setters clear them; with a fresh empty list the ImageOrigine setter replays nothing.
		/// </summary>
		public ToolMorph(BitmapFrame orig)
		{
			this._lListeOperationsString = new ArrayList();
			this._lListeImageIntermediaire = new ArrayList();
			this._iCodesEffetsAppliques = 0U;
			this.Historique = false;
			this._bRestaurationEnCours = false;
			this.ImageOrigine = orig;
			this.ImageActuelle = orig;
			this.ImageIntermediaire = false;
		}

		public ToolMorph(BitmapFrame orig, bool bHistorique)
		{
			this._lListeOperationsString = new ArrayList();
			this._lListeImageIntermediaire = new ArrayList();
			this._iCodesEffetsAppliques = 0U;
			this.Historique = bHistorique;
			this._bRestaurationEnCours = false;
			this.ImageOrigine = orig;
			this.ImageActuelle = orig;
			this.ImageIntermediaire = false;
		}

		#endregion
		#region APPLICATION DES EFFETS

		/// <summary>
		/// All the Appliquer methods share one order: transform the current image, record the
		/// entry, then set the flag bit.
		/// </summary>
		public void AppliquerNoirEtBlanc()
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;
			ImageActuelle = ToolEffects.EffetNoirEtBlanc(ImageActuelle);
			this.GestionHistorique("AppliquerNoirEtBlanc", null);
			_iCodesEffetsAppliques |= _I_MODE_NOIRBLANC;
		}

		public void AppliquerSepia()
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetSepia(ImageActuelle);
			this.GestionHistorique("AppliquerSepia", null);
			_iCodesEffetsAppliques |= _I_MODE_SEPIA;
		}

		/// <summary>
		/// Only the image and the flag bit change here; no history entry is added, so an undo or
		/// replay rebuilds the image without this effect and clears its bit. Bloom, both blurs and
		/// color blindness behave the same way.
		/// </summary>
		public void AppliquerMasqueCouleur(Color dark, Color light, double desaturation, double toned)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetMasqueCouleur(ImageActuelle, desaturation, toned, dark, light);
			_iCodesEffetsAppliques |= _I_MODE_COULEUR;
		}

		public void AppliquerNegatif()
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetNegatif(ImageActuelle);
			this.GestionHistorique("AppliquerNegatif", null);
			_iCodesEffetsAppliques |= _I_MODE_NEGATIF;
		}

		public void AppliquerBloom(Color colorfilter)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetBloom(ImageActuelle, colorfilter);
			_iCodesEffetsAppliques |= _I_MODE_BLOOM;
		}

		public void AppliquerRadialBloor(Point centre, double magnitude)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetRadialBlur(ImageActuelle, centre, magnitude);
			_iCodesEffetsAppliques |= _I_MODE_RADIALBLUR;
		}

		public void AppliquerMotionBloor(double angle, double magnitude)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetMotionBlur(ImageActuelle, angle, magnitude);
			_iCodesEffetsAppliques |= _I_MODE_MOTIONBLUR;
		}

		public void AppliquerColorBlindness(ColorDeficiency colorDeficiency, float iDeficiency)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.EffetColorBlindness(ImageActuelle, colorDeficiency, iDeficiency);
			_iCodesEffetsAppliques |= _I_MODE_BLINDNESS;
		}

		/// <summary>
		/// Rotates by the given angle with no history entry or flag; the Rotation90/180/270 methods
		/// add those themselves.
		/// </summary>
		private void RotationOld(double angle)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			ImageActuelle = ToolEffects.Rotation(ImageActuelle, angle);
		}

		public void Rotation90()
		{
			// AppliquerRotationNewMethod always returns false, so execution always continues to
			// the fixed-angle rotation.
			if (this.AppliquerRotationNewMethod(90))
				return;

			this.RotationOld(90.0);
			this.GestionHistorique("Rotation90", null);
			_iCodesEffetsAppliques |= _I_MODE_ROTATION90;
		}

		public void Rotation180()
		{
			if (this.AppliquerRotationNewMethod(180))
				return;

			this.RotationOld(180.0);
			this.GestionHistorique("Rotation180", null);
			_iCodesEffetsAppliques |= _I_MODE_ROTATION180;
		}

		public void Rotation270()
		{
			if (this.AppliquerRotationNewMethod(270))
				return;

			this.RotationOld(270.0);
			this.GestionHistorique("Rotation270", null);
			_iCodesEffetsAppliques |= _I_MODE_ROTATION270;
		}

		/// <summary>
		/// Used both by callers and by replay; the parameterised effects share this structure.
		/// </summary>
		public void AppliquerLightness(int lightFact)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			// During a replay the list is being iterated and must be applied exactly as stored, so
			// the dedupe and replace steps run only for direct calls.
			if (this._bRestaurationEnCours == false)
			{
				// Asking for the value already last recorded does nothing. Because LightnessValue
				// is 0 when the last entry is not a lightness one, a request for 0 in that case
				// returns here too.
				if (this.LightnessValue == lightFact)
					return;

				// Consecutive lightness changes replace each other instead of stacking: with
				// [AppliquerSepia, AppliquerLightness=10], a call with 20 removes the last entry,
				// replays Sepia from the original, then applies 20, leaving [AppliquerSepia,
				// AppliquerLightness=20].
				if (this.LastIsLightness)
					this.AnnulerDernierEffet();
			}

			ImageActuelle = ToolEffects.EffetLightness(ImageActuelle, lightFact);
			this.GestionHistorique("AppliquerLightness=" + lightFact.ToString(), null);
			_iCodesEffetsAppliques |= _I_MODE_LIGHTNESS;
		}

		public void AppliquerBrightness(int brightFact)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			if (this._bRestaurationEnCours == false)
			{
				if (this.BrightnessValue == brightFact)
					return;

				if (this.LastIsBrightness)
					this.AnnulerDernierEffet();
			}

			ImageActuelle = ToolEffects.EffetBrightness(ImageActuelle, brightFact);
			this.GestionHistorique("AppliquerBrightness=" + brightFact.ToString(), null);
			_iCodesEffetsAppliques |= _I_MODE_BRIGHTNESS;
		}

		/// <summary>
		/// Steps brightness relative to the last recorded value, or to 128 if the last entry is not
		/// a brightness one; strOpName returns the entry text and bIsNewOp tells whether an earlier
		/// brightness entry was replaced. Unlike AppliquerBrightness, it has no null-image check.
		/// </summary>
		public void IncBrightness(int step, out string strOpName, out bool bIsNewOp)
		{
			bool findLastBrightness = this.LastIsBrightness;
			bIsNewOp = (findLastBrightness == false);
			int brightFact;
			if (findLastBrightness)
			{
				brightFact = this.BrightnessValue;
				// The undo only removes the entry when Historique is true; otherwise the list is
				// empty and this branch is not reached.
				this.AnnulerDernierEffet();
			}
			else
			{
				brightFact = 128;//NEUTRAL VALUE
			}
			
			// Clamped to 0..255: from "AppliquerBrightness=200" a step of 70 gives 270, stored as
			// 255; with no prior entry a step of -20 gives 108.
			brightFact += step;
			if (brightFact > 255) brightFact = 255;
			else if (brightFact < 0) brightFact = 0;
            
            ImageActuelle = ToolEffects.EffetBrightness(ImageActuelle, brightFact);
            // The assignment inside the argument fills the out parameter with the same text that
            // is recorded.
            this.GestionHistorique(strOpName = ("AppliquerBrightness=" + brightFact.ToString()), null);
			_iCodesEffetsAppliques |= _I_MODE_BRIGHTNESS;
		}

		/// <summary>
		/// Always returns false, so the fixed-angle rotation path always runs.
		/// </summary>
		private bool AppliquerRotationNewMethod(int rotation)
		{
			return false;
		}

		public void AppliquerRotationNewAdd(int rotation)
		{
			// Adds to the angle last recorded by AppliquerRotationNew: 270 + 180 = 450, and 450 %
			// 360 gives 90. C# remainder keeps the sign, so -90 with no prior rotation stays -90.
			rotation += this.RotationNewValue;
			rotation = rotation % 360;
			AppliquerRotationNew(rotation);
		}

		public void AppliquerRotationNew(int rotation)
		{
			if (ImageOrigine == null || ImageActuelle == null)
				return;

			// The same dedupe and replace rules as AppliquerLightness apply, keyed on
			// "AppliquerRotation" entries.
			if (this._bRestaurationEnCours == false)
			{
				if (this.RotationNewValue == rotation)
					return;

				if (this.LastIsRotationNew)
					this.AnnulerDernierEffet();
			}		

			ImageActuelle = ToolEffects.EffetRotationNew(ImageActuelle, rotation);
			this.GestionHistorique("AppliquerRotation=" + rotation.ToString(), null);
			_iCodesEffetsAppliques |= _I_MODE_ROTATIONNEW;
		}

		#endregion


		/// <summary>
		/// Annule le dernier effet appliqué sur l'image
		/// </summary>
		public void AnnulerDernierEffet()
		{
			// Needs both history on and a non-empty list; otherwise the image is left unchanged.
			if (!this._bHistorique)
				return;

			int nbEffet = this._lListeOperationsString.Count;
			if (nbEffet == 0)
				return;

			this._lListeOperationsString.RemoveAt(nbEffet - 1);

			// ImageOrigine is a BitmapFrame, so this calls the private replay, which rebuilds the
			// image and flags from the shortened list.
			this.RestaurerEffets(this.ImageOrigine);

            // Raised explicitly because the setter stayed silent during the replay.
            OnPropertyChanged(new PropertyChangedEventArgs("ImageActuelle"));
        }

		/// <summary>
		/// Resets image, list and flags together; the intermediate-image list is left as is.
		/// </summary>
		public void AnnulerTousLesEffets()
		{
			ImageActuelle = ImageOrigine;
				_lListeOperationsString.Clear();
			_iCodesEffetsAppliques = 0;
		}

		/// <summary>
		/// Unlike the private overload, this replays through the public methods with no restoration
		/// flag, so each step is recorded again via GestionHistorique and the list is rebuilt from
		/// lstEffets; if Historique is false the list stays empty.
		/// </summary>
		public void RestaurerEffets(ArrayList lstEffets)
		{
			// Clearing first matters because the effect calls below append to
			// _lListeOperationsString.
			ImageActuelle = ImageOrigine;
			_lListeOperationsString.Clear();
			_iCodesEffetsAppliques = 0;

			if (lstEffets != null)
			{
				string[] splitstring;
				// Unrecognised names are skipped silently; a non-string element throws
				// InvalidCastException and a non-integer value makes Int32.Parse throw.
				foreach (string s in lstEffets)
				{
					if (s.Contains("="))
					{
						splitstring = s.Split('=');
						switch (splitstring[0])
						{
							case "AppliquerLightness":
								this.AppliquerLightness(Int32.Parse(splitstring[1]));
								break;
							case "AppliquerBrightness":
								this.AppliquerBrightness(Int32.Parse(splitstring[1]));
								break;
							case "AppliquerRotation":
								this.AppliquerRotationNew(Int32.Parse(splitstring[1]));
								break;
						}
					}
					else
					{
						switch (s)
						{
							case "AppliquerNoirEtBlanc":
								AppliquerNoirEtBlanc();
								break;
							case "AppliquerSepia":
								AppliquerSepia();
								break;
							case "AppliquerNegatif":
								AppliquerNegatif();
								break;
							case "Rotation90":
								Rotation90();
								break;
							case "Rotation180":
								Rotation180();
								break;
							case "Rotation270":
								Rotation270();
								break;
						}
					}
				}
			}
			OnPropertyChanged(new PropertyChangedEventArgs("ImageActuelle"));
		}

		public void RepeterEffets()
		{
            // Cleared first, because the effect calls in the replay read ImageActuelle, whose
            // getter would otherwise start another replay.
            _iCodesEffetsAppliques &= ~_I_MODE_EFFECTTOREDO;

			if (!_bHistorique)
				return;

			if (_lListeOperationsString.Count == 0)
				return;

			this.RestaurerEffets(this.ImageOrigine);

			OnPropertyChanged(new PropertyChangedEventArgs("ImageActuelle"));
		}

		/// <summary>
		/// Validates the name before "=" against the public instance methods of ToolMorph and
		/// throws "Effet inconnu" if none matches, then appends the entry and, when enabled, a
		/// snapshot of the current image.
		/// </summary>
		private void GestionHistorique(string sMethode, object[] args)
		{
			if (!_bHistorique)
				return;
			// Returns during a replay so that re-applying stored entries does not append them
			// again.
			if (this._bRestaurationEnCours)
				return;
			MethodInfo mi;
			if (sMethode.Contains("="))
				mi = typeof(ToolMorph).GetMethod(sMethode.Split('=')[0], BindingFlags.Public | BindingFlags.Instance);
			else
				mi = typeof(ToolMorph).GetMethod(sMethode, BindingFlags.Public | BindingFlags.Instance);
			if (mi == null)
				throw new Exception("Effet inconnu: " + sMethode);
			_lListeOperationsString.Add(sMethode);
			if (_bImageIntermediaire)
				_lListeImageIntermediaire.Add(BitmapFrame.Create(_imgActuelle));
		}

		/// <summary>
		/// Retourne un BitmapFrame avec les effets appliqués
		/// </summary>
		/// <param name="bmfOrigin">BitmapFrame d'origine</param>
		/// <returns>BitmapFrame avec les effets appliqués</returns>
		public BitmapFrame CloneEffets(BitmapFrame bmfOrigin)
		{
			// Replays the history onto bmfOrigin and returns the result, then puts the previous
			// current image back; reading ImageActuelle first can itself trigger a pending lazy
			// replay.
			BitmapFrame retVal = null;

			// Remember current ImageActuelle
			BitmapFrame bmfTemp = ImageActuelle;

			try
			{
				this.RestaurerEffets(bmfOrigin);
				retVal = ImageActuelle;
			}
			catch (Exception e)
			{
				// Any exception is swallowed and null is returned; only out-of-memory is noted in
				// the static flag.
				if (e is OutOfMemoryException)
					_OUT_OF_MEMORY_EXCEPTION = true;
			}
			finally
			{
				// Restore current ImageActuelle
				ImageActuelle = bmfTemp;
			}

			return retVal;
		}

		/// <summary>
		/// Sauvegarde le fichier source avec les effets et dans le fichier cible
		/// Efface le fichier cible préalabslement s'il existe
		/// </summary>
		/// <param name="sFichierSource">Chemin du fichier source</param>
		/// <param name="sFichierCible">Chemin du fichier cible</param>
		/// <returns>fale si une erreur est survenue</returns>
		public bool CloneEffets(string sFichierSource, string sFichierCible)
		{
			// default(Int32Rect) is never used because cropping is off.
			return CloneEffets(sFichierSource, false, default(Int32Rect), sFichierCible);
		}

		/// <summary>
		/// Sauvegarde le fichier source avec les effets et dans le fichier cible
		/// Efface le fichier cible préalabslement s'il existe
		/// </summary>
		/// <param name="sFichierSource">Chemin du fichier source</param>
		/// <param name="bApplyCropping">Cropping à appliquer</param>
		/// <param name="cropRect">Rectangle du Cropping en Int32.</param>
		/// <param name="sFichierCible">Chemin du fichier cible</param>
		/// <returns>fale si une erreur est survenue</returns>
		public bool CloneEffets(string sFichierSource, bool bApplyCropping, Int32Rect cropRect, string sFichierCible)
		{
			// The target is deleted before the source is checked, so a missing source still
			// removes an existing target and returns false.
			bool bRetVal = false;
			if (File.Exists(sFichierCible))
				File.Delete(sFichierCible);

			if (!File.Exists(sFichierSource))
				return bRetVal;

			try
			{
				BitmapFrame bfSource = ImageHelper.LoadBitmapFrame(sFichierSource);

				// Clone metadata
				BitmapMetadata bmeMetadata = bfSource.Metadata as BitmapMetadata;
				// The metadata is cloned so that changing EXIF dimensions after a crop does not
				// touch the source frame's metadata; if cloning fails the file is saved without
				// metadata.
				if (bmeMetadata != null)
				{
					try
					{
						bmeMetadata = bmeMetadata.Clone();
					}
					catch (Exception e)
					{
						if (e is OutOfMemoryException)
							_OUT_OF_MEMORY_EXCEPTION = true;
						Console.WriteLine(e);
						bmeMetadata = null;
					}
				}

				// If this returns null after a swallowed error, the crop or save below throws and
				// the method returns false.
				BitmapFrame bfCloned = CloneEffets(bfSource);

				if (bApplyCropping)
				{
					// cropRect is in pixel coordinates of the processed image; the width and
					// height stored in EXIF are updated to the cropped size.
					CroppedBitmap cb = new CroppedBitmap(bfCloned, cropRect);
					bfCloned = BitmapFrame.Create(cb);
					if (bmeMetadata != null)
					{
						ImageHelper.SetEXIFPixelWidth(bmeMetadata, bfCloned.PixelWidth);
						ImageHelper.SetEXIFPixelHeight(bmeMetadata, bfCloned.PixelHeight);
					}
				}


				// Sauvagarde du BitmapFrame
				ToolEffects.SauvegardeBitmapFichier(bfCloned, bmeMetadata, sFichierCible);
				bRetVal = true;
			}
			catch (Exception e)
			{
				if (e is OutOfMemoryException)
					_OUT_OF_MEMORY_EXCEPTION = true;
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Sauvegarde le fichier source avec la liste des effets, et un cropping thumbnail en argument, dans le fichier cible
		/// Efface le fichier cible préalabslement s'il existe
		/// </summary>
		/// <param name="sFichierSource">Chemin du fichier source</param>
		/// <param name="lstEffets">Liste d'effets</param>
		/// <param name="bApplyCropping">Cropping à appliquer</param>
		/// <param name="cropRect">Rectangle du Cropping en Thumbnail.</param>
		/// <param name="thumbnailPixelWidth">Width in Pixel for Thumbnail used in Crop Rect conversion.</param>
		/// <param name="sFichierCible">Chemin du fichier cible</param>
		/// <returns>fale si une erreur est survenue</returns>
		public static bool CloneEffets(string sFichierSource, ArrayList lstEffets, bool bApplyCropping, Rect cropRect, int thumbnailPixelWidth, string sFichierCible)
		{
			// An angle of 0.0 and a scale of 1.0 make the overload below skip its rotation step.
			return CloneEffets(sFichierSource, lstEffets, bApplyCropping, cropRect, thumbnailPixelWidth, 0.0, 1.0, sFichierCible);
		}

		/// <summary>
		/// Sauvegarde le fichier source avec la liste des effets, et un cropping thumbnail en argument, dans le fichier cible
		/// Efface le fichier cible préalabslement s'il existe
		/// </summary>
		/// <param name="sFichierSource">Chemin du fichier source</param>
		/// <param name="lstEffets">Liste d'effets</param>
		/// <param name="bApplyCropping">Cropping à appliquer</param>
		/// <param name="cropRect">Rectangle du Cropping en Thumbnail.</param>
		/// <param name="thumbnailPixelWidth">Width in Pixel for Thumbnail used in Crop Rect conversion.</param>
		/// <param name="sFichierCible">Chemin du fichier cible</param>
		/// <returns>fale si une erreur est survenue</returns>
		public static bool CloneEffets(string sFichierSource, ArrayList lstEffets, bool bApplyCropping, Rect cropRect, int thumbnailPixelWidth, double angleRotationImage, double scaleImage, string sFichierCible)
		{
			// Unlike the instance overload, errors here are rethrown wrapped with the source path
			// and the last traceInfo step reached; false is returned only when the source file
			// does not exist.
			bool bRetVal = false;
			if (File.Exists(sFichierCible))
				File.Delete(sFichierCible);

			if (!File.Exists(sFichierSource))
				return bRetVal;

			string traceInfo = "";			
			try
			{
				traceInfo = "1 Load Bitmap Frame";
				BitmapFrame bfSource = ImageHelper.LoadBitmapFrame(sFichierSource);

				traceInfo = "2 New ToolMorph";
				// A temporary instance with history on replays lstEffets; the list is assigned by
				// reference, and the private replay does not modify it because recording is
				// suppressed while it runs.
				ToolMorph tm = new ToolMorph(bfSource, true);
				tm._lListeOperationsString = lstEffets;

				// Clone metadata
				traceInfo = "3 Metadata ?";
				BitmapMetadata bmeMetadata = bfSource.Metadata as BitmapMetadata;
				if (bmeMetadata != null)
				{
					traceInfo = "4 Metadata : Clone";
					try
					{
						bmeMetadata = bmeMetadata.Clone();
					}
					catch (Exception e)
					{
						if (e is OutOfMemoryException)
							_OUT_OF_MEMORY_EXCEPTION = true;
						Console.WriteLine(e);
						bmeMetadata = null;
					}
				}

				traceInfo = "5 ToolMorph.CloneEffets";
				BitmapFrame bfCloned = tm.CloneEffets(bfSource);

				if (bApplyCropping)
				{
					traceInfo = "6 Cropping : Int32Rect";
					// The crop is drawn on a thumbnail, so it is scaled by full width over
					// thumbnail width: a 200-pixel thumbnail of a 4000-pixel image gives a factor
					// of 20.
					Int32Rect cropRectPixel = ImageHelper.ConvertRectThumbnailToInt32RectFullsize(cropRect, ((double)bfCloned.PixelWidth) / ((double)thumbnailPixelWidth), bfCloned.PixelWidth, bfCloned.PixelHeight);
					traceInfo = "7 Cropping : CroppedBitmap";
					CroppedBitmap cb = new CroppedBitmap(bfCloned, cropRectPixel);
					traceInfo = "8 Cropping : BitmapFrame.Create CroppedBitmap";
					bfCloned = BitmapFrame.Create(cb);
					if (bmeMetadata != null)
					{
						traceInfo = "9 Cropping : SetEXIFPixelWidth";
						ImageHelper.SetEXIFPixelWidth(bmeMetadata, bfCloned.PixelWidth);
						traceInfo = "10 Cropping : SetEXIFPixelHeight";
						ImageHelper.SetEXIFPixelHeight(bmeMetadata, bfCloned.PixelHeight);
					}
				}

				// Rotation and scale are rendered through WPF: the image fills a Rectangle via a
				// brush transformed about its centre, then the Rectangle is rendered to a bitmap
				// with the same pixel size and DPI as the cropped image.
				if (angleRotationImage != 0.0)
				{
					traceInfo = "11 Rotation : ImageBrush";
					ImageBrush imTemp = new ImageBrush(bfCloned);
					double w = bfCloned.PixelWidth;
					double h = bfCloned.PixelHeight;
					double vW = bfCloned.Width;
					double vH = bfCloned.Height;

					if (angleRotationImage != 0.0)
					{
						traceInfo = "12 Rotation : TransformGroup";
						TransformGroup tfGP = new TransformGroup();
						// Rotation and scaling use the frame size in device-independent units, the
						// same units as the Rectangle, so both pivot on its centre.
						tfGP.Children.Add(new RotateTransform(angleRotationImage, (vW / 2.0), (vH / 2.0)));
						tfGP.Children.Add(new ScaleTransform(scaleImage, scaleImage, vW / 2.0, vH / 2.0));
						traceInfo = "13 Rotation : ImageBrush <- TransformGroup";
						imTemp.Transform = tfGP;
					}

					Rectangle r = new Rectangle();
					traceInfo = "14 Rotation : Rectangle.Fill";
					r.Fill = imTemp;
					Size s = new Size(vW, vH);
					traceInfo = "15 Rotation : Rectangle.Measure";
					r.Measure(s);
					traceInfo = "16 Rotation : Rectangle.Arrange";
					r.Arrange(new Rect(s));

					traceInfo = "17 Rotation : RenderTargetBitmap";
					RenderTargetBitmap rtb = new RenderTargetBitmap((int)w, (int)h, bfCloned.DpiX, bfCloned.DpiY, System.Windows.Media.PixelFormats.Pbgra32);
					traceInfo = "18 Rotation : RenderTargetBitmap Render";
					rtb.Render(r);
					traceInfo = "19 Rotation : BitmapFrame.Create RenderTargetBitmap";
					bfCloned = BitmapFrame.Create(rtb);
				}

				// Sauvagarde du BitmapFrame
				traceInfo = "20 Rotation : ToolEffects.SauvegardeBitmapFichier";
				ToolEffects.SauvegardeBitmapFichier(bfCloned, bmeMetadata, sFichierCible);
				bRetVal = true;
			}
			catch (Exception ex)
			{
				bRetVal = false;
				if (ex is OutOfMemoryException)
					_OUT_OF_MEMORY_EXCEPTION = true;
				Exception exc = new Exception("CloneEffects : File : " + sFichierSource + " - " + traceInfo, ex);
				throw exc;
			}
			return bRetVal;
		}

		/// <summary>
		/// Retourne une liste de BitmapFrame avec les effets appliqués
		/// </summary>
		/// <param name="lst">Liste de BitmapFrame d'origine</param>
		/// <returns>Liste de BitmapFrame avec les effets appliqués</returns>
		public ArrayList CloneEffets(ArrayList lst)
		{
			// Remember current ImageActuelle
			BitmapFrame bmfTemp = ImageActuelle;

			// Each frame gets the full history replayed onto it; the previous current image is put
			// back at the end.
			ArrayList retVal = new ArrayList();

			// There is no exception handling here: a failure mid-loop leaves ImageActuelle on the
			// frame being processed, and a non-BitmapFrame element throws InvalidCastException.
			foreach (BitmapFrame bmf in lst)
			{
				this.RestaurerEffets(bmf);
				retVal.Add(ImageActuelle);
			}

			// Restore current ImageActuelle
			ImageActuelle = bmfTemp;

			return retVal;
		}

		/// <summary>
		/// Applique sur le fichier image la liste des Opérations enregistees dans l'historique
		/// </summary>
		/// <param name="bmfOrigin">Image de Départ.</param>
		private void RestaurerEffets(BitmapFrame bmfOrigin)
		{
			// Single instance processing only
			if (this._bRestaurationEnCours)
				return;
			// Re-entry is refused while a replay is running; the flag is reset in finally so an
			// exception from one effect cannot leave recording disabled.
			this._bRestaurationEnCours = true;

			try
			{
				// The setter stays silent because the flag is already set; callers raise the
				// single change event.
				this.ImageActuelle = bmfOrigin;
				// Flags are rebuilt only from the replayed entries, which also clears the redo
				// bit.
				this._iCodesEffetsAppliques = 0U;

				string[] splitstring;
				// Only names listed in these switches are replayed; any other entry is skipped.
				foreach (string s in _lListeOperationsString)
				{
					if (s.Contains("="))
					{
						splitstring = s.Split('=');
						switch (splitstring[0])
						{
							case "AppliquerLightness":
								this.AppliquerLightness(Int32.Parse(splitstring[1]));
								break;
							case "AppliquerBrightness":
								this.AppliquerBrightness(Int32.Parse(splitstring[1]));
								break;
							case "AppliquerRotation":
								this.AppliquerRotationNew(Int32.Parse(splitstring[1]));
								break;
						}
					}
					else
					{
						switch (s)
						{
							case "AppliquerNoirEtBlanc":
								AppliquerNoirEtBlanc();
								break;
							case "AppliquerSepia":
								AppliquerSepia();
								break;
							case "AppliquerNegatif":
								AppliquerNegatif();
								break;
							case "Rotation90":
								Rotation90();
								break;
							case "Rotation180":
								Rotation180();
								break;
							case "Rotation270":
								Rotation270();
								break;
						}
					}
				}
			}
			finally
			{
				this._bRestaurationEnCours = false;
			}
		}

		/// <summary>
		/// Does nothing unless history is on for this instance. Copies the other instance's list
		/// and flags, adds the redo bit and resets the current image to this instance's original,
		/// so the effects are actually applied on the next ImageActuelle read.
		/// </summary>
		public void ApplyEffectsFrom(ToolMorph morph)
		{
			if (!this.Historique)
				return;
			// ArrayList.Clone is a shallow copy, so later changes to either list do not affect the
			// other; the string entries are shared.
			this._lListeOperationsString = (ArrayList)morph._lListeOperationsString.Clone();
			this._lListeImageIntermediaire = new ArrayList();
			this._bImageIntermediaire = false;
			_iCodesEffetsAppliques = morph._iCodesEffetsAppliques | _I_MODE_EFFECTTOREDO;
			this.ImageActuelle = this.ImageOrigine;
		}
    }
}
