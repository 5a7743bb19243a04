/*
 * Runs the print-ordering wizard as a state machine over WindowMain, whose Content is swapped for
 * the page of each step while _CurrentStep records where the customer is. RegisterEventManager
 * must run first: it attaches class handlers so that the previous, next, restore and
 * add-print-format routed events reach this controller. Going forward walks format, paper, margin
 * and album filters, then image selection, copies, cropping, optional name, phone, CD and index
 * pages, and the recap. Going back skips pages that offer no real choice. The image-first setting
 * moves image selection to the start. Leaving either end deletes the autosave, shows the welcome
 * page and disposes the shared context.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ServiceClient = Zenrotix.TelriTia.ServiceClient;

namespace TelriTia.ProcessController
{
    public sealed class PrintProcessController : AbstractProcessController
    {
        #region Enumerations

        /// <summary>
        /// Steps of the wizard. UNDEF (-1) means no print process is running, and the other values
        /// count up from 0. Transitions depend only on the switch statements below, never on the
        /// numeric order of these values.
        /// </summary>
        private enum TypeProcessStep
        {
            UNDEF = -1,
            SELECTION_TYPE_DEVELOPPEMENT,
            SELECTION_FORMAT_TIRAGE,
            SELECTION_TYPE_PAPIER_TIRAGE,
            SELECTION_AVEC_SANS_MARGE_TIRAGE,
            SELECTION_TIRAGE,
            SELECTION_IMAGES,
            RETOUCHES_IMAGES,
            SAISIE_NOM,
            SAISIE_TELEPHONE,
            COMMANDE_CD,
            COMMANDE_INDEX,
            ENVOI_COMMANDE,
            SELECTION_EXEMPLAIRE,
            /// <summary>
            /// Used only when the image-first setting is on: images are picked here, before any
            /// format filter.
            /// </summary>
            SELECTION_IMAGES_ON_FIRST_STEP
        }

        #endregion

        #region Events

        /// <summary>
        /// Bubbling event with WindowMain as owner. It is raised from the cropping step to add the
        /// same image in another print format, and is received by AddPrintFormatHandler through the
        /// class handler set up in RegisterEventManager.
        /// </summary>
        public static readonly RoutedEvent AddPrintFormatEvent = EventManager.RegisterRoutedEvent(
                                                        "PrintProcessController.AddPrintFormatEvent",
                                                        RoutingStrategy.Bubble,
                                                        typeof(RoutedEventHandler), typeof(WindowMain));
        #endregion

        #region Attributes

        /// <summary>
        /// Step whose page is currently shown. Both navigation handlers switch on it and write the
        /// new step after changing the page.
        /// </summary>
        private TypeProcessStep _CurrentStep;
        /// <summary>
        /// Set by AddPrintFormatHandler. While it is true, the album choice going forward, or the
        /// format choice going back, returns to the cropping page for _SelectedImage instead of
        /// continuing the normal flow. Both of those paths clear it.
        /// </summary>
        private Boolean _AddOtherPrintFormat;
        /// <summary>
        /// Image that was showing on the cropping page when another format was requested. It is
        /// handed back to the new PageCadrageTirage and then cleared.
        /// </summary>
        private ImageTirageGroupData _SelectedImage;
        /// <summary>
        /// Print format that was selected before the first extra format was requested. Going back
        /// from the cropping step puts it back into Context.TirageSelectionne.
        /// </summary>
        private ServiceClient.Service.Tirage _FormatTirageOrigine;

        #endregion

        #region Constructor

        /// <summary>
        /// The base class receives TIRAGE as the order type. Every handler compares the context's
        /// TypeCommande against it, so it ignores events meant for other kinds of order.
        /// </summary>
        public PrintProcessController( WindowMain mainHandle )
            : base( mainHandle, ServiceClient.Service.Commande.TypeCommande.TIRAGE )
        {
            _AddOtherPrintFormat = false;
            _CurrentStep = TypeProcessStep.UNDEF;
            _FormatTirageOrigine = null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Read from the application settings on each access, not cached. Every branch that tests
        /// it uses the value current at that moment.
        /// </summary>
        public bool selectImageFirst
        {
            get
            {
                return TelriTia.Properties.Settings.Default.IMAGE_SELECTION_FIRST;
            }
        }
        #endregion


        #region AbstractProcessController implementation

        /// <summary>
        /// The base-class flag makes repeated calls harmless. Class handlers are registered for the
        /// WindowMain type, so they apply to every WindowMain instance and cannot be unregistered
        /// afterwards.
        /// </summary>
        public override void RegisterEventManager()
        {
            if ( !_IsHandlersRegistered )
            {
                EventManager.RegisterClassHandler( typeof( WindowMain ), AbstractProcessController.PreviousStepEvent, new RoutedEventHandler( PreviousStepHandler ) );
                EventManager.RegisterClassHandler( typeof( WindowMain ), AbstractProcessController.NextStepEvent, new RoutedEventHandler( NextStepHandler ) );
                EventManager.RegisterClassHandler( typeof( WindowMain ), AbstractProcessController.RestoreEvent, new RoutedEventHandler( RestoreHandler ) );
                EventManager.RegisterClassHandler( typeof( WindowMain ), AddPrintFormatEvent, new RoutedEventHandler( AddPrintFormatHandler ) );

                _IsHandlersRegistered = true;
            }
        }

        /// <summary>
        /// True from the first Next until the order is sent or abandoned at the first step. Both of
        /// those paths set _CurrentStep back to UNDEF.
        /// </summary>
        public override Boolean IsProcessRunning()
        {
            return _CurrentStep != TypeProcessStep.UNDEF;
        }

        #endregion

        /// <summary>
        /// Puts the three fields back to their constructor values without changing the page on
        /// screen. _SelectedImage keeps its current value.
        /// </summary>
        public void ResetController()
        {
            _AddOtherPrintFormat = false;
            _CurrentStep = TypeProcessStep.UNDEF;
            _FormatTirageOrigine = null;
        }


        #region Event Handlers

        /// <summary>
        /// Moves one step back. Several cases use goto case to fall through to an earlier step when
        /// the page they would show offers no real choice, so a single click can jump past several
        /// steps.
        /// </summary>
        private void PreviousStepHandler( object sender, RoutedEventArgs e )
        {
            // The early return leaves the event unhandled. Other class handlers for the same
            // event, such as those of controllers for other order types, can then still receive
            // it.
            if ( _MainHandle.Context.TypeCommande != _CommandeType )
                return;

            switch ( _CurrentStep )
            {
                // Going back from the recap: the express application returns straight to cropping.
                // Otherwise the index page is shown only if an index has a price and the order is
                // not for the kiosk printer, and if not, the CD check below runs instead.
                case TypeProcessStep.ENVOI_COMMANDE:
                    if ( App.MODE == ParamHelper.ApplicationTarget.EXPRESS )
                    {
                        Page page = new PageCadrageTirage();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.RETOUCHES_IMAGES;
                    }
                    else if (App.ENVIRONNEMENT.Photographe.PrixIndex > 0 && !_MainHandle.Context.CmdForImprimanteBorne.GetValueOrDefault() )
                    {
                        PageCommandeCdIndex page = new PageCommandeCdIndex( PageCommandeCdIndex.TypeCommande.INDEX );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.COMMANDE_INDEX;
                    }
                    else
                        goto case TypeProcessStep.COMMANDE_INDEX;
                    break;

                // The CD page is offered only when App.CDburnOk accepts the context. If it does
                // not, the step falls through to the phone entry.
                case TypeProcessStep.COMMANDE_INDEX:
                    if (App.CDburnOk(_MainHandle.Context))
                    {
                        Page page = new PageCommandeCdIndex(PageCommandeCdIndex.TypeCommande.CD);
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.COMMANDE_CD;
                    }
                    else
                        goto case TypeProcessStep.COMMANDE_CD;
                    break;

                // After the step is set to SAISIE_TELEPHONE, the recursive call runs that case
                // when phone entry is unavailable. Example: with both phone and name entry
                // unavailable, one back click from COMMANDE_CD runs three times and ends on the
                // cropping page with step RETOUCHES_IMAGES.
                case TypeProcessStep.COMMANDE_CD:
                    {
                        Page page = new PageSaisieNom( PageSaisieNom.TypeSaisie.TELEPHONE );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SAISIE_TELEPHONE;

                        if ( !_MainHandle.Context.IsSaisieTelAvailable )
                            PreviousStepHandler( sender, e );
                    }
                    break;

                // Same skipping pattern for the name and reference entry: if it is unavailable,
                // the recursion continues to the SAISIE_NOM case and reaches cropping.
                case TypeProcessStep.SAISIE_TELEPHONE:
                    {
                        Page page = new PageSaisieNom( PageSaisieNom.TypeSaisie.NOMandREF );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SAISIE_NOM;

                        if ( !_MainHandle.Context.IsSaisieNomAvailable )
                            PreviousStepHandler( sender, e );
                    }
                    break;

                case TypeProcessStep.SAISIE_NOM:
                    {
                        Page page = new PageCadrageTirage();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.RETOUCHES_IMAGES;
                    }
                    break;

                // Leaving cropping after an extra format was added puts the original format back
                // into the context. In image-first mode the image selection is marked for reload,
                // and control jumps to SELECTION_TYPE_DEVELOPPEMENT, which reopens image selection
                // as the first step. This skips the copies page that image-first mode showed going
                // forward.
                case TypeProcessStep.RETOUCHES_IMAGES:
                    if (_FormatTirageOrigine != null)
                        _MainHandle.Context.TirageSelectionne = _FormatTirageOrigine;

                    if (selectImageFirst)
                    {
                        _MainHandle.Context.ImagesSelectionneesTirageWaitingReload();
                        goto case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                    }
                    else
                    {
                        Page page = new PageSelectionExemplaire();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_EXEMPLAIRE;
                    }
                    break;

                // In image-first mode the images were chosen at the start, so going back from
                // copies jumps to the SELECTION_IMAGES case, which shows the album choice, instead
                // of showing image selection again.
                case TypeProcessStep.SELECTION_EXEMPLAIRE:
                    if (selectImageFirst)
                    {
                        _MainHandle.Context.ImagesSelectionneesTirageWaitingReload();
                        goto case TypeProcessStep.SELECTION_IMAGES;
                    }
                    else
                    {
                        Page page = new PageSelectionImages();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_IMAGES;
                    }
                    break;

                case TypeProcessStep.SELECTION_IMAGES:
                    {
                        Page page = new PageChoixAlbum( PageChoixAlbum.TypeProduit.PRINTS, _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_TIRAGE;
                    }
                    break;

                // The three filter cases chain together: each filter page appears only when it has
                // more than one group to choose from. Example: with one margin group, one paper
                // group and three format groups, Back from the album choice skips the margin and
                // paper pages and lands on the format page.
                case TypeProcessStep.SELECTION_TIRAGE:
                    if ( _MainHandle.FiltresProduits.NombreGroupeMarges > 1 )
                    {
                        Page page = new PageChoixFiltreMarge( _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_AVEC_SANS_MARGE_TIRAGE;

                        break;
                    }
                    goto case TypeProcessStep.SELECTION_AVEC_SANS_MARGE_TIRAGE;

                case TypeProcessStep.SELECTION_AVEC_SANS_MARGE_TIRAGE:
                    if ( _MainHandle.FiltresProduits.NombreGroupeTypePapier > 1 )
                    {
                        Page page = new PageChoixFiltreGroupeProduit( ServiceClient.Service.GroupeProduitPhotographe.TypeGroupe.TYPE_PAPIER, _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_TYPE_PAPIER_TIRAGE;

                        break;
                    }
                    goto case TypeProcessStep.SELECTION_TYPE_PAPIER_TIRAGE;

                case TypeProcessStep.SELECTION_TYPE_PAPIER_TIRAGE:
                    if ( _MainHandle.FiltresProduits.NombreGroupeFormat > 1 )
                    {
                        Page page = new PageChoixFiltreGroupeProduit( ServiceClient.Service.GroupeProduitPhotographe.TypeGroupe.FORMAT, _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_FORMAT_TIRAGE;

                        break;
                    }
                    goto case TypeProcessStep.SELECTION_FORMAT_TIRAGE;

                // While another format is being added, going back from the format choice returns
                // to cropping for the same image and ends the extra-format mode. The format saved
                // in _FormatTirageOrigine stays stored until cropping is left backwards.
                case TypeProcessStep.SELECTION_FORMAT_TIRAGE:
                    if ( _AddOtherPrintFormat )
                    {
                        Page page = new PageCadrageTirage( _SelectedImage );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.RETOUCHES_IMAGES;

                        _SelectedImage = null;
                        _AddOtherPrintFormat = false;
                        break;
                    }
                    else if ( App.MODE == ParamHelper.ApplicationTarget.BORNE &&
                               (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE ) && 
                               App.ENVIRONNEMENT.Photographe.ExpressOn != null && App.ENVIRONNEMENT.Photographe.ExpressOn.Value )
                    {
                        _MainHandle.Content = new PageChoixCommandeExpress( _MainHandle.FiltresProduits );
                        _CurrentStep = TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;

                        break;
                    }
                    goto case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;

                // In image-first mode the selected format is cleared, along with the saved
                // original, and image selection becomes the current first step. Otherwise there is
                // nothing earlier, so control falls through to closing the process.
                case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT:
                    if (selectImageFirst)
                    {
                        _FormatTirageOrigine = null;

                        _MainHandle.Context.TirageSelectionne = null;

                        Page page = new PageSelectionImages();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP;
                    }
                    else
                        goto case TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP;
                    break;
                // Abandoning the order: the autosave is deleted, the welcome page that matches the
                // application mode is shown, the context is disposed and the controller returns to
                // UNDEF, so IsProcessRunning becomes false.
                case TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP:
                    BackupHelper.DeleteAutoSave();

                    if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                        _MainHandle.Content = new PageAccueilBorne();
                    else
                        _MainHandle.Content = new PageAccueil();

                    if (_MainHandle.Context != null)
                        _MainHandle.Context.Dispose();

                    _CurrentStep = TypeProcessStep.UNDEF;
                    break;
            }

            // Reached only when the order type matched. Marking the event handled stops it from
            // reaching further handlers, which do not receive handled events.
            e.Handled = true;
        }

        /// <summary>
        /// Moves one step forward. Unlike going back, it shows every filter page whatever its group
        /// count. The name and phone entries can still skip themselves by calling the handler
        /// again.
        /// </summary>
        private void NextStepHandler( object sender, RoutedEventArgs e )
        {
            if ( _MainHandle.Context.TypeCommande != _CommandeType )
                return;

            switch ( _CurrentStep )
            {
                case TypeProcessStep.UNDEF:
                case TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP:
                    // Covers two entry points. From UNDEF in image-first mode, image selection
                    // opens first. From UNDEF without image-first, or from the first-step image
                    // selection in image-first mode, the express or format choice comes next. If
                    // the step is the first-step image selection but image-first is now off,
                    // nothing changes.
                    if (_CurrentStep == TypeProcessStep.UNDEF || (selectImageFirst && _CurrentStep == TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP))
                    {
                        if (selectImageFirst && _CurrentStep != TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP)
                        {
                            Page page = new PageSelectionImages();
                            page.DataContext = _MainHandle.Context;
                            _MainHandle.Content = page;
                            _CurrentStep = TypeProcessStep.SELECTION_IMAGES_ON_FIRST_STEP;
                        }
                        else
                        {
                            // Same kiosk express condition as the backward path, so both
                            // directions agree on whether the express choice page belongs to the
                            // flow.
                            if (App.MODE == ParamHelper.ApplicationTarget.BORNE &&
                                (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE) &&
                                App.ENVIRONNEMENT.Photographe.ExpressOn != null && App.ENVIRONNEMENT.Photographe.ExpressOn.Value)
                            {
                                _MainHandle.Content = new PageChoixCommandeExpress(_MainHandle.FiltresProduits);
                                _CurrentStep = TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                            }
                            else
                            {
                                PageChoixFiltreGroupeProduit page = new PageChoixFiltreGroupeProduit(ServiceClient.Service.GroupeProduitPhotographe.TypeGroupe.FORMAT, _MainHandle.FiltresProduits);
                                _MainHandle.Content = page;
                                page.DataContext = _MainHandle.Context;

                                _CurrentStep = TypeProcessStep.SELECTION_FORMAT_TIRAGE;
                            }
                        }
                    }
                    break;

                // After the express choice, the flow continues with the format filter, exactly as
                // a start without express would.
                case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT:
                    {
                        PageChoixFiltreGroupeProduit page = new PageChoixFiltreGroupeProduit( ServiceClient.Service.GroupeProduitPhotographe.TypeGroupe.FORMAT, _MainHandle.FiltresProduits );
                        _MainHandle.Content = page;
                        page.DataContext = _MainHandle.Context;

                        _CurrentStep = TypeProcessStep.SELECTION_FORMAT_TIRAGE;
                    }
                    break;

                case TypeProcessStep.SELECTION_FORMAT_TIRAGE:
                    {
                        Page page = new PageChoixFiltreGroupeProduit( ServiceClient.Service.GroupeProduitPhotographe.TypeGroupe.TYPE_PAPIER, _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_TYPE_PAPIER_TIRAGE;
                    }
                    break;

                case TypeProcessStep.SELECTION_TYPE_PAPIER_TIRAGE:
                    {
                        Page page = new PageChoixFiltreMarge( _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_AVEC_SANS_MARGE_TIRAGE;
                    }
                    break;

                case TypeProcessStep.SELECTION_AVEC_SANS_MARGE_TIRAGE:
                    {
                        Page page = new PageChoixAlbum( PageChoixAlbum.TypeProduit.PRINTS, _MainHandle.FiltresProduits );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_TIRAGE;
                    }
                    break;

                // When no extra format is being added, image-first mode goes straight to copies
                // because the images were picked at the start, and otherwise the images are picked
                // now. When an extra format is being added, the chosen album returns to cropping
                // for the remembered image and the extra-format mode ends.
                case TypeProcessStep.SELECTION_TIRAGE:

                    if ( !_AddOtherPrintFormat )
                    {
                        if (selectImageFirst)
                        {
                            Page page = new PageSelectionExemplaire();
                            page.DataContext = _MainHandle.Context;
                            _MainHandle.Content = page;
                            _CurrentStep = TypeProcessStep.SELECTION_EXEMPLAIRE;
                        }
                        else
                        {
                            Page page = new PageSelectionImages();
                            page.DataContext = _MainHandle.Context;
                            _MainHandle.Content = page;
                            _CurrentStep = TypeProcessStep.SELECTION_IMAGES;
                        }
                    }
                    else
                    {
                        Page page = new PageCadrageTirage( _SelectedImage );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.RETOUCHES_IMAGES;

                        _SelectedImage = null;
                        _AddOtherPrintFormat = false;
                    }
                    break;
                case TypeProcessStep.SELECTION_IMAGES:
                    {
                        Page page = new PageSelectionExemplaire();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SELECTION_EXEMPLAIRE;
                    }
                    break;

                case TypeProcessStep.SELECTION_EXEMPLAIRE:
                    {
                        Page page = new PageCadrageTirage();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.RETOUCHES_IMAGES;
                    }
                    break;

                // Only the express and kiosk application modes are handled here. In any other mode
                // the page and the step stay the same.
                case TypeProcessStep.RETOUCHES_IMAGES:
                    if ( App.MODE == ParamHelper.ApplicationTarget.EXPRESS )
                    {
                        Page page = new PageRecapCommandeAlbum();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                    }
                    else if ( App.MODE == ParamHelper.ApplicationTarget.BORNE )
                    {
                        Page page = new PageSaisieNom( PageSaisieNom.TypeSaisie.NOMandREF );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SAISIE_NOM;

                        // With name entry unavailable, the recursive call runs the SAISIE_NOM case
                        // and shows the phone entry, which may skip itself the same way.
                        if ( _MainHandle.Context.IsSaisieNomAvailable == false )
                            NextStepHandler( sender, e );
                    }
                    break;

                case TypeProcessStep.SAISIE_NOM:
                    {
                        Page page = new PageSaisieNom( PageSaisieNom.TypeSaisie.TELEPHONE );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.SAISIE_TELEPHONE;

                        if ( _MainHandle.Context.IsSaisieTelAvailable == false )
                            NextStepHandler( sender, e );
                    }
                    break;

                // Options follow a fixed order: the CD if App.CDburnOk allows it, then the index
                // if it has a price and the order is not for the kiosk printer, then the recap.
                // Any option that is unavailable is passed over.
                case TypeProcessStep.SAISIE_TELEPHONE:
                    if ( App.CDburnOk(_MainHandle.Context) )
                    {
                        Page page = new PageCommandeCdIndex( PageCommandeCdIndex.TypeCommande.CD );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.COMMANDE_CD;
                    }
                    else if ( App.ENVIRONNEMENT.Photographe.PrixIndex > 0 && !_MainHandle.Context.CmdForImprimanteBorne.GetValueOrDefault() )
                    {
                        PageCommandeCdIndex page = new PageCommandeCdIndex( PageCommandeCdIndex.TypeCommande.INDEX );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.COMMANDE_INDEX;
                    }
                    else
                    {
                        Page page = new PageRecapCommandeAlbum();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                    }
                    break;

                case TypeProcessStep.COMMANDE_CD:
                    if ( App.ENVIRONNEMENT.Photographe.PrixIndex > 0 && !_MainHandle.Context.CmdForImprimanteBorne.GetValueOrDefault() )
                    {
                        PageCommandeCdIndex page = new PageCommandeCdIndex( PageCommandeCdIndex.TypeCommande.INDEX );
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.COMMANDE_INDEX;
                    }
                    else
                    {
                        Page page = new PageRecapCommandeAlbum();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                    }
                    break;

                case TypeProcessStep.COMMANDE_INDEX:
                    {
                        Page page = new PageRecapCommandeAlbum();
                        page.DataContext = _MainHandle.Context;
                        _MainHandle.Content = page;
                        _CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                    }
                    break;
                // Finishing the order: the same cleanup as abandoning it at the first step, namely
                // deleting the autosave, showing the welcome page, disposing the context and
                // resetting to UNDEF.
                case TypeProcessStep.ENVOI_COMMANDE:
                    BackupHelper.DeleteAutoSave();

                    if ( App.MODE == ParamHelper.ApplicationTarget.BORNE )
                        _MainHandle.Content = new PageAccueilBorne();
                    else
                        _MainHandle.Content = new PageAccueil();

                    if ( _MainHandle.Context != null )
                        _MainHandle.Context.Dispose();

                    _CurrentStep = TypeProcessStep.UNDEF;
                    break;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Jumps straight to the cropping step whatever the current step is, provided the context
        /// holds a print order.
        /// </summary>
        private void RestoreHandler( object sender, RoutedEventArgs e )
        {
            if ( _MainHandle.Context.TypeCommande == _CommandeType )
            {
                Page page = new PageCadrageTirage();
                page.DataContext = _MainHandle.Context;
                _MainHandle.Content = page;
                _CurrentStep = TypeProcessStep.RETOUCHES_IMAGES;
            }
        }

        /// <summary>
        /// Acts only while the cropping page is shown, because the image to reuse is read from it.
        /// The original format is captured only once, so adding several formats in a row still
        /// restores the first one. The selection is cleared so that a new format must be chosen,
        /// and the flow restarts at the format filter. From there, forward steps go paper, margin,
        /// album and back to cropping.
        /// </summary>
        private void AddPrintFormatHandler( object sender, RoutedEventArgs e )
        {
            if ( _MainHandle.Content is PageCadrageTirage )
            {
                _SelectedImage = (_MainHandle.Content as PageCadrageTirage).SelectedImage;
                _AddOtherPrintFormat = true;

                if ( _FormatTirageOrigine == null )
                    _FormatTirageOrigine = _MainHandle.Context.TirageSelectionne;

                _MainHandle.Context.TirageSelectionne = null;

                PageChoixFiltreGroupeProduit page = new PageChoixFiltreGroupeProduit( ServiceClient.Service.GroupeProduitPhotographe.TypeGroupe.FORMAT, _MainHandle.FiltresProduits );
                _MainHandle.Content = page;
                page.DataContext = _MainHandle.Context;

                _CurrentStep = TypeProcessStep.SELECTION_FORMAT_TIRAGE;
            }
        }

        #endregion
    }
}
