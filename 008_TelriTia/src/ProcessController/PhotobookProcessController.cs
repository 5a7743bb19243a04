/*
 * Drives the photobook order as a step machine over the main window: _CurrentStep names the page
 * now shown, and each next or previous routed event moves one step, replacing the window content
 * with a new page bound to the window's Context. Steps that a setting or context flag disables are
 * skipped, either by jumping with goto to the case that would follow or by re-entering the
 * handler. Leaving either end deletes the autosave, shows the home page for the mode and disposes
 * the context. RestoreHandler jumps straight to the layout edit step, and RegisterEventManager
 * must run before any event reaches this controller.
 */
using System;
using System.Windows;
using static Zenrotix.TelriTia.ServiceClient.Service.Commande;

using System.Windows.Controls;

namespace TelriTia.ProcessController
{
    public sealed class PhotobookProcessController : AbstractProcessController
    {
        #region Fields
        /// <summary>
        /// Page the window currently shows; UNDEF means no photobook order is in progress and is
        /// both the start and the end state.
        /// </summary>
        private TypeProcessStep _CurrentStep;
        #endregion

        #region Method
        /// <summary>
        /// Members are listed in forward order, but the handlers route by name through their switch
        /// statements, not by numeric value; UNDEF is -1, outside the 0-based run of real steps.
        /// </summary>
        private enum TypeProcessStep
        {
            SELECTION_TYPE_DEVELOPPEMENT,
            SELECTION_FORMAT_ALBUM,
            SELECTION_TEXTURE_ALBUM,
            SELECTION_ALBUM,
            SELECTION_GAMME_FOND,
            SELECTION_IMAGES,
            SELECTION_IMAGE_COUVERTURE,
            TRI_IMAGES,
            RETOUCHE_MISE_EN_PAGE_ALBUM,
            SAISIE_NOM,
            SAISIE_TELEPHONE,
            CHOIX_QTE_ALBUM,
            ENVOI_COMMANDE,
            UNDEF = -1
        }
        #endregion


        #region Constructor
        public PhotobookProcessController(WindowMain mainHandle) :
            base(mainHandle, TypeCommande.ALBUM)
        {
            // A new controller stays idle until the first NextStepEvent moves it out of UNDEF.
            _CurrentStep = TypeProcessStep.UNDEF;
        }
        #endregion


        #region Gestion des evt
        public override void RegisterEventManager()
        {
            // Class handlers apply to every WindowMain instance, so the flag keeps repeated calls
            // on this instance from attaching each handler again and running each step twice per
            // event.
            if (!_IsHandlersRegistered)
            {
                EventManager.RegisterClassHandler(typeof(WindowMain), PreviousStepEvent, new RoutedEventHandler(PreviousStepHandler));
                EventManager.RegisterClassHandler(typeof(WindowMain), NextStepEvent, new RoutedEventHandler(NextStepHandler));
                EventManager.RegisterClassHandler(typeof(WindowMain), RestoreEvent, new RoutedEventHandler(RestoreHandler));

                _IsHandlersRegistered = true;
            }
        }

        /// <summary>
        /// Return true if process is currently running
        /// </summary>
        /// <returns>true if process is running</returns>
        public override bool IsProcessRunning()
        {
            // Any step, including ENVOI_COMMANDE on the recap page, counts as running; only UNDEF
            // does not.
            return !(_CurrentStep == TypeProcessStep.UNDEF);
        }

        /// <summary>
        /// Marks the process idle without changing the shown page, deleting the autosave or
        /// disposing the context, unlike the two end-of-flow cases.
        /// </summary>
        public void ResetController()
        {
            _CurrentStep = TypeProcessStep.UNDEF;
        }

        private void PreviousStepHandler(object sender, RoutedEventArgs e)
        {
            // Other controllers can handle the same class event, so an order of another type is
            // ignored and the event is left unhandled for them.
            if (_MainHandle.Context.TypeCommande != this._CommandeType)
                return;

            Page page;

            // Gestion des evt
            switch (_CurrentStep)
            {
                // In WEB mode the forward path skips name, phone and quantity, so back from the
                // recap reuses the SAISIE_NOM case and lands on the layout editor. Modes other
                // than BORNE reuse the CHOIX_QTE_ALBUM case and land on the phone page.
                case TypeProcessStep.ENVOI_COMMANDE:
                    if (App.MODE == ParamHelper.ApplicationTarget.WEB)
                        goto case TypeProcessStep.SAISIE_NOM; //call successor
                    else if(App.MODE == ParamHelper.ApplicationTarget.BORNE)
                    {
                        page = new PageChoixQteAlbum();
                        page.DataContext = _MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.CHOIX_QTE_ALBUM;
                    }
                    else
                        goto case TypeProcessStep.CHOIX_QTE_ALBUM; //call successor

                    break;

                case TypeProcessStep.CHOIX_QTE_ALBUM:
                    page = new PageSaisieNom(PageSaisieNom.TypeSaisie.TELEPHONE);
                    page.DataContext = _MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SAISIE_TELEPHONE;
                    // With phone entry off, re-entering runs the SAISIE_TELEPHONE case at once,
                    // which may re-enter again; e.g. with both entries off, one back press from
                    // the quantity page ends on the layout editor, the two input pages being
                    // replaced before they are seen.
                    if (!_MainHandle.Context.IsSaisieTelAvailable) PreviousStepHandler(sender, e); //call itself
                    break;

                case TypeProcessStep.SAISIE_TELEPHONE:
                    page = new PageSaisieNom(PageSaisieNom.TypeSaisie.NOMandREF);
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SAISIE_NOM;
                    if (!_MainHandle.Context.IsSaisieNomAvailable) PreviousStepHandler(sender, e);

                    break;

                case TypeProcessStep.SAISIE_NOM:
                    page = new PageModificationAlbum();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_ALBUM;
                    break;

                case TypeProcessStep.RETOUCHE_MISE_EN_PAGE_ALBUM:
                    // When image selection was skipped going forward, sorting was skipped too, so
                    // back from the editor reuses the SELECTION_IMAGES case and shows the
                    // background range page.
                    if (!_MainHandle.Context.IsImagesSelectionSkipped)
                    {
                        page = new PageTriImages();
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.TRI_IMAGES;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_IMAGES;

                    break;

                case TypeProcessStep.TRI_IMAGES:
                    // Without the cover-photo option the cover step is skipped, and its case shows
                    // the image selection page instead.
                    if (_MainHandle.Context.PhotoEn1erePageEnabled)
                    {
                        page = new PageSelectionImagePhotoPremierePage();
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SELECTION_IMAGE_COUVERTURE;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_IMAGE_COUVERTURE;
                    break;

                case TypeProcessStep.SELECTION_IMAGE_COUVERTURE:
                    page = new PageSelectionImages();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_IMAGES;
                    break;

                case TypeProcessStep.SELECTION_IMAGES:
                    page = new PageSelectionGammeFond();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_GAMME_FOND;

                    break;
                case TypeProcessStep.SELECTION_GAMME_FOND:
                    page = new PageChoixAlbum(PageChoixAlbum.TypeProduit.PHOTOBOOK, _MainHandle.FiltresAlbums);
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_ALBUM;

                    break;
                case TypeProcessStep.SELECTION_ALBUM:
                    // Texture and format pages appear on the way back only when there is more than
                    // one choice; e.g. with one texture and one format, back from the album page
                    // falls through both cases and, without express mode, reaches the home page.
                    if (App.NBTextureAlbum > 1)
                    {
                        page = new PageChoixTexture(_MainHandle.FiltresAlbums);
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SELECTION_TEXTURE_ALBUM;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_TEXTURE_ALBUM;

                    break;
                case TypeProcessStep.SELECTION_TEXTURE_ALBUM:
                    if (App.NBFormatAlbum > 1)
                    {
                        page = new PageChoixFormatAlbum(_MainHandle.FiltresAlbums);
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SELECTION_FORMAT_ALBUM;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_FORMAT_ALBUM;

                    break;
                case TypeProcessStep.SELECTION_FORMAT_ALBUM:
                    // Express choice applies only to a LOCAL or OFFLINE kiosk whose photographer
                    // has ExpressOn set to true; a null ExpressOn counts as off.
                    if (App.MODE == ParamHelper.ApplicationTarget.BORNE &&
                        (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE) &&
                        (App.ENVIRONNEMENT.Photographe.ExpressOn != null && App.ENVIRONNEMENT.Photographe.ExpressOn == true))
                    {
                        this._MainHandle.Content = new PageChoixCommandeExpress(_MainHandle.FiltresAlbums);
                        this._CurrentStep = TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                    break;
                case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT:
                    // Going back past the first step abandons the order: the autosave is removed,
                    // the home page for the mode is shown and the context is released.
                    BackupHelper.DeleteAutoSave();
                    if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                    {
                        _MainHandle.Content = new PageAccueilBorne();
                        this._CurrentStep = TypeProcessStep.UNDEF;
                    }
                    else
                    {
                        _MainHandle.Content = new PageAccueil();
                        this._CurrentStep = TypeProcessStep.UNDEF;
                    }
                    if (this._MainHandle.Context != null)
                        this._MainHandle.Context.Dispose();
                    break;

                default:
                    // Among named steps only UNDEF reaches here, i.e. a back event while no
                    // process is running.
                    throw new System.Exception("PhotobookProcessController.PreviousStepHandler: invalid step");
            }
            // Stops the bubbling event from reaching further handlers along the route.
            e.Handled = true;
        }

        private void NextStepHandler(object sender, RoutedEventArgs e)
        {
            // Same order-type filter as in the backward handler.
            if (_MainHandle.Context.TypeCommande != this._CommandeType)
                return;

            Page page;

            switch (_CurrentStep)
            {
                case TypeProcessStep.UNDEF:
                    // Start of the order: the express choice page comes first under the same kiosk
                    // condition as the backward path, otherwise the format page.
                    if (App.MODE == ParamHelper.ApplicationTarget.BORNE && (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE) &&
                        (App.ENVIRONNEMENT.Photographe.ExpressOn != null && App.ENVIRONNEMENT.Photographe.ExpressOn == true))
                    {
                        this._MainHandle.Content = new PageChoixCommandeExpress(_MainHandle.FiltresAlbums);
                        this._CurrentStep = TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                        break;
                    }
                    else
                    {
                        page = new PageChoixFormatAlbum(_MainHandle.FiltresAlbums);
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SELECTION_FORMAT_ALBUM;
                    }
                    break;
                case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT:
                    page = new PageChoixFormatAlbum(_MainHandle.FiltresAlbums);
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_FORMAT_ALBUM;
                    break;

                case TypeProcessStep.SELECTION_FORMAT_ALBUM:
                    // Forward navigation shows the texture page here, and the format page before
                    // it, without the App.NBTextureAlbum and App.NBFormatAlbum checks the backward
                    // path makes.
                    page = new PageChoixTexture(_MainHandle.FiltresAlbums);
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_TEXTURE_ALBUM;
                    break;
                case TypeProcessStep.SELECTION_TEXTURE_ALBUM:
                    page = new PageChoixAlbum(PageChoixAlbum.TypeProduit.PHOTOBOOK, _MainHandle.FiltresAlbums);
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_ALBUM;
                    break;

                case TypeProcessStep.SELECTION_ALBUM:
                    page = new PageSelectionGammeFond();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SELECTION_GAMME_FOND;
                    break;

                case TypeProcessStep.SELECTION_GAMME_FOND:
                    // Skipping image selection also skips cover and sorting: the TRI_IMAGES case
                    // shows the layout editor and sets RETOUCHE_MISE_EN_PAGE_ALBUM.
                    if(!_MainHandle.Context.IsImagesSelectionSkipped)
                    {
                        page = new PageSelectionImages();
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SELECTION_IMAGES;
                    }
                    else
                        goto case TypeProcessStep.TRI_IMAGES;
                    break;

                case TypeProcessStep.SELECTION_IMAGES:
                    // Without the cover-photo option the next case shows the sorting page
                    // directly.
                    if (_MainHandle.Context.PhotoEn1erePageEnabled)
                    {
                        page = new PageSelectionImagePhotoPremierePage();
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SELECTION_IMAGE_COUVERTURE;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_IMAGE_COUVERTURE;
                    break;

                case TypeProcessStep.SELECTION_IMAGE_COUVERTURE:
                    page = new PageTriImages();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.TRI_IMAGES;
                    break;

                case TypeProcessStep.TRI_IMAGES:
                    page = new PageModificationAlbum();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_ALBUM;
                    break;

                case TypeProcessStep.RETOUCHE_MISE_EN_PAGE_ALBUM:
                    // WEB mode goes from the editor straight to the recap page via the
                    // CHOIX_QTE_ALBUM case, matching the backward jump from ENVOI_COMMANDE.
                    if (App.MODE == ParamHelper.ApplicationTarget.WEB)
                        goto case TypeProcessStep.CHOIX_QTE_ALBUM; //call successor
                    else
                    {
                        page = new PageSaisieNom(PageSaisieNom.TypeSaisie.NOMandREF);
                        page.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = page;
                        this._CurrentStep = TypeProcessStep.SAISIE_NOM;
                        // Re-entering with the step already set to SAISIE_NOM moves on to the
                        // phone page, which can re-enter again to reach the quantity page.
                        if (!_MainHandle.Context.IsSaisieNomAvailable) NextStepHandler(sender, e); //call itself
                    }

                    break;

                case TypeProcessStep.SAISIE_NOM:
                    page = new PageSaisieNom(PageSaisieNom.TypeSaisie.TELEPHONE);
                    page.DataContext = _MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.SAISIE_TELEPHONE;
                    if (!_MainHandle.Context.IsSaisieTelAvailable) NextStepHandler(sender, e); //call itself

                    break;

                case TypeProcessStep.SAISIE_TELEPHONE:
                    page = new PageChoixQteAlbum();
                    page.DataContext = _MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.CHOIX_QTE_ALBUM;
                    break;

                case TypeProcessStep.CHOIX_QTE_ALBUM:
                    // The recap page is the last page; the next event after it closes the order.
                    page = new PageRecapCommandeAlbum();
                    page.DataContext = this._MainHandle.Context;
                    this._MainHandle.Content = page;
                    this._CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                    break;

                case TypeProcessStep.ENVOI_COMMANDE:
                    // Completing the order clears the autosave, returns to the home page for the
                    // mode and disposes the context; the step returns to UNDEF so IsProcessRunning
                    // reports false.
                    BackupHelper.DeleteAutoSave();
                    if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                    {
                        _MainHandle.Content = new PageAccueilBorne();
                    }
                    else
                    {
                        _MainHandle.Content = new PageAccueil();
                    }
                    if (this._MainHandle.Context != null)
                        this._MainHandle.Context.Dispose();

                    this._CurrentStep = TypeProcessStep.UNDEF;
                    break;

                default:
                    // Only an out-of-range value can get here, since every named step has a case.
                    throw new System.Exception("PhotobookProcessController.NextStepHandler: invalid step");
            }
            e.Handled = true;
        }

        private void RestoreHandler(object sender, RoutedEventArgs e)
        {
            // Restoring a saved order resumes at the layout editor whatever step was current, so
            // later next and previous events continue from there; the event is not marked handled
            // here.
            if (_MainHandle.Context.TypeCommande == this._CommandeType)
            {
                // Application de la sauvegarde
                Page page = new PageModificationAlbum();
                page.DataContext = this._MainHandle.Context;
                this._MainHandle.Content = page;
                this._CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_ALBUM;
            }
        }
        #endregion
    }
}
