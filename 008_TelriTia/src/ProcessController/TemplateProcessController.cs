/*
 * Runs the multi-page wizard for a template album order as a step state machine. Routed Previous,
 * Next and Restore events raised on the main window change _CurrentStep and replace the window's
 * Content with the page for the new step. Each handler acts only when the shared order context on
 * the main window carries this controller's order type, so other controllers can answer the same
 * events. Forward moves pass through filter, template, background and layout pages, then either go
 * straight to the summary or go through name, phone and quantity pages, depending on the
 * application mode; backward moves retrace the path but skip filter pages that offer a single
 * choice. Leaving at either end deletes the auto-save, shows the home page, disposes the context
 * and resets the step to UNDEF.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia.ProcessController
{
    /// <summary>
    /// Holds only the current step; the displayed page, the template filter and the order context
    /// all live on the main window and are read and replaced through _MainHandle.
    /// </summary>
    public sealed class TemplateProcessController : AbstractProcessController
    {
        /// <summary>
        /// Steps of the wizard, each naming the page currently shown. Calendar steps have their own
        /// range starting at 101, and UNDEF means no wizard is active. The values are only
        /// compared, never computed with.
        /// </summary>
        private enum TypeProcessStep
        { SELECTION_TYPE_DEVELOPPEMENT = 0,
        SELECTION_TYPE_TEMPLATE = 1,
        SELECTION_FORMAT_TEMPLATE = 2,
        SELECTION_TYPE_PAPIER_TEMPLATE = 3,
        SELECTION_TEMPLATE = 4,
        SELECTION_FOND_TEMPLATE = 5,
        RETOUCHE_MISE_EN_PAGE_TEMPLATE = 6,
        SAISIE_NOM = 7,
        SAISIE_TELEPHONE = 8,
        CHOIX_QTE_TEMPLATE = 9,
        ENVOI_COMMANDE = 10,
        //=== processus calendrier
        SELECTION_CALENDRIER_ANNUEL_MENSUEL = 101,
        SELECTION_GRILLE_CALENDRIER = 102,
        SELECTION_MOIS_DEPART_CALENDRIER = 103,
        RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER = 104,

        UNDEF = -1}

        /// <summary>
        /// Step whose page is on screen. Every handler switches on it and writes the new step after
        /// replacing the page. It starts at UNDEF and returns to it when the wizard ends.
        /// </summary>
        private TypeProcessStep _CurrentStep;

        /// <summary>
        /// Ties this controller to the classic template album order type; the handlers ignore
        /// events whose context carries any other type.
        /// </summary>
        public TemplateProcessController(WindowMain mainHandle) : base(mainHandle, Commande.TypeCommande.ALBUM_TEMPLATE_CLASSIQUE)
            {
            this._CurrentStep = TypeProcessStep.UNDEF;
            }

        /// <summary>
        /// Class handlers are attached to the WindowMain type itself, so they receive these routed
        /// events from any main window instance, and WPF offers no way to remove them. The flag
        /// stops a repeated call from attaching the same handlers again.
        /// </summary>
        public override void RegisterEventManager()
        {
            if (!_IsHandlersRegistered)
            {
                EventManager.RegisterClassHandler(typeof(WindowMain), AbstractProcessController.PreviousStepEvent, new RoutedEventHandler(this.PreviousStepHandler));
                EventManager.RegisterClassHandler(typeof(WindowMain), AbstractProcessController.NextStepEvent, new RoutedEventHandler(this.NextStepHandler));
                EventManager.RegisterClassHandler(typeof(WindowMain), AbstractProcessController.RestoreEvent, new RoutedEventHandler(this.RestoreHandler));
                _IsHandlersRegistered = true;
            }
        }

        /// <summary>
        /// Any step other than UNDEF counts as running, including the express choice and the
        /// summary steps.
        /// </summary>
        public override bool IsProcessRunning()
        {
            return (_CurrentStep != TypeProcessStep.UNDEF);
        }

        /// <summary>
        /// Only clears the step. The page on screen and the order context are left as they are,
        /// unlike the end of the wizard in the handlers, which also shows the home page and
        /// disposes the context.
        /// </summary>
        public void ResetController()
        {
            _CurrentStep = TypeProcessStep.UNDEF;
        }

        /// <summary>
        /// Moves back one step. Steps that the forward path may have shown without a real choice
        /// are skipped with goto case into the case for the step before them, so one event can
        /// cross several steps. Example: from SELECTION_TEMPLATE with 1 paper group and 3 format
        /// groups, the paper test fails, control jumps to the paper case, the format count 3
        /// passes, and the format page is shown with step SELECTION_FORMAT_TEMPLATE.
        /// </summary>
        private void PreviousStepHandler(object sender, RoutedEventArgs e)
        {
            // For any other order type, e.Handled stays false and the event is left to the other
            // handlers.
            if (_MainHandle.Context.TypeCommande == this._CommandeType)
            {
                switch (this._CurrentStep)
                {
                    // MINIATURISTE mode went from the layout page straight to the summary, so it
                    // returns to the layout page. Other modes return to the quantity page.
                    case TypeProcessStep.ENVOI_COMMANDE:


                        if (App.MODE == ParamHelper.ApplicationTarget.MINIATURISTE)
                        {
                            // The calendar layout is chosen only when the filter group is
                            // CALENDRIER and the context asks for a monthly calendar. If either
                            // test fails, the standard layout page is used, matching the test Next
                            // applies on the background page.
                            if (_MainHandle.FiltresTemplates.GroupeTypeTemplate == (int)BusinessLayer.TypeTemplate.CALENDRIER && _MainHandle.Context.CmdTptCalendrierMois)
                            {
                                PageCompositionTemplateCalendrier pageCompoCalendrier = new PageCompositionTemplateCalendrier();
                                pageCompoCalendrier.DataContext = _MainHandle.Context;
                                _MainHandle.Content = pageCompoCalendrier;
                                _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER;
                            }
                            else
                            {
                                PageCompositionTemplate pageCompoCommande = new PageCompositionTemplate();
                                pageCompoCommande.DataContext = _MainHandle.Context;
                                _MainHandle.Content = pageCompoCommande;
                                _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE;
                            }

                        }
                        else
                        {
                            PageChoixQteAlbum pageChoixQte = new PageChoixQteAlbum(this._CommandeType);
                            pageChoixQte.DataContext = _MainHandle.Context;
                            _MainHandle.Content = pageChoixQte;
                            _CurrentStep = TypeProcessStep.CHOIX_QTE_TEMPLATE;

                        }

                        break;
                    // The step is set to SAISIE_TELEPHONE before the availability test, so the
                    // recursive call continues from the phone step and lands on the name step. If
                    // name entry is also unavailable, it recurses once more to the layout page.
                    case TypeProcessStep.CHOIX_QTE_TEMPLATE:

                        PageSaisieNom pageInputTel = new PageSaisieNom(PageSaisieNom.TypeSaisie.TELEPHONE);
                        pageInputTel.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageInputTel;
                        this._CurrentStep = TypeProcessStep.SAISIE_TELEPHONE;

                        if (!_MainHandle.Context.IsSaisieTelAvailable)
                        {
                            //Appel récursif pour passer à l'étape précédente
                            PreviousStepHandler(sender, e);
                        }
                        break;
                    // This mirrors the phone step. When name entry is unavailable, the recursion
                    // replaces the name page just shown with the layout page.
                    case TypeProcessStep.SAISIE_TELEPHONE:

                        PageSaisieNom pageInputName = new PageSaisieNom(PageSaisieNom.TypeSaisie.NOMandREF);
                        pageInputName.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageInputName;
                        this._CurrentStep = TypeProcessStep.SAISIE_NOM;

                        if (!_MainHandle.Context.IsSaisieNomAvailable)
                        {
                            //Appel récursif pour passer à l'étape précédente
                            PreviousStepHandler(sender, e);
                        }
                        break;
                    // Uses the same two-part test as the forward move from the background page, so
                    // the wizard returns to the layout page that was actually visited.
                    case TypeProcessStep.SAISIE_NOM:
                        if (_MainHandle.FiltresTemplates.GroupeTypeTemplate == (int)BusinessLayer.TypeTemplate.CALENDRIER && _MainHandle.Context.CmdTptCalendrierMois)
                        {
                            PageCompositionTemplateCalendrier pageCompoCalendrier = new PageCompositionTemplateCalendrier();
                            pageCompoCalendrier.DataContext = _MainHandle.Context;
                            _MainHandle.Content = pageCompoCalendrier;
                            _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER;
                        }
                        else
                        {
                            PageCompositionTemplate pageCompo = new PageCompositionTemplate();
                            pageCompo.DataContext = _MainHandle.Context;
                            _MainHandle.Content = pageCompo;
                            _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE;
                        }
                        break;
                    // The calendar branch walks back from layout to start month to grid, the
                    // reverse of the forward order.
                    case TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER:

                        Page pageSelecMoisDepartCalendrier = new PageSelectionMoisCalendrierDepart();
                        pageSelecMoisDepartCalendrier.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageSelecMoisDepartCalendrier;
                        this._CurrentStep = TypeProcessStep.SELECTION_MOIS_DEPART_CALENDRIER;

                        break;
                    case TypeProcessStep.SELECTION_MOIS_DEPART_CALENDRIER:

                        Page pageSelectionGrilleCalendrier = new PageSelectionGrilleTemplateCalendrier(this._MainHandle.FiltresTemplates);
                        pageSelectionGrilleCalendrier.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageSelectionGrilleCalendrier;
                        this._CurrentStep = TypeProcessStep.SELECTION_GRILLE_CALENDRIER;

                        break;
                    // The standard layout and the calendar grid were both reached from the
                    // background page, so both return to it.
                    case TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE:
                    case TypeProcessStep.SELECTION_GRILLE_CALENDRIER:

                        Page pageSelectionFondTemplates = new PageSelectionFondTemplate();
                        pageSelectionFondTemplates.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageSelectionFondTemplates;
                        this._CurrentStep = TypeProcessStep.SELECTION_FOND_TEMPLATE;
                        break;
                    case TypeProcessStep.SELECTION_FOND_TEMPLATE:

                        Page pageChoixAlbum = new PageChoixAlbum(PageChoixAlbum.TypeProduit.TEMPLATES, this._MainHandle.FiltresTemplates);
                        pageChoixAlbum.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageChoixAlbum;
                        this._CurrentStep = TypeProcessStep.SELECTION_TEMPLATE;
                        break;
                    // Start of the skip chain. The paper page is shown only when there is more
                    // than one paper group; otherwise goto case reuses the paper step's own test
                    // for the format page, and so on toward the home page.
                    case TypeProcessStep.SELECTION_TEMPLATE:

                        if (this._MainHandle.FiltresTemplates.NombreGroupeTypePapier > 1)
                        {
                            Page pageChoixTypePapier = new PageChoixFiltreGroupeProduit(GroupeProduitPhotographe.TypeGroupe.PAPIER, this._MainHandle.FiltresTemplates);
                            pageChoixTypePapier.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageChoixTypePapier;
                            this._CurrentStep = TypeProcessStep.SELECTION_TYPE_PAPIER_TEMPLATE;
                            break;
                        }
                        goto case TypeProcessStep.SELECTION_TYPE_PAPIER_TEMPLATE;
                    case TypeProcessStep.SELECTION_TYPE_PAPIER_TEMPLATE:
                        // The format page is shown only when there is more than one format group.
                        if (this._MainHandle.FiltresTemplates.NombreGroupeFormat > 1)
                        {
                            Page pageChoixFormat = new PageChoixFiltreGroupeProduit(GroupeProduitPhotographe.TypeGroupe.FORMAT, this._MainHandle.FiltresTemplates);
                            pageChoixFormat.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageChoixFormat;
                            this._CurrentStep = TypeProcessStep.SELECTION_FORMAT_TEMPLATE;

                            break;
                        }
                        goto case TypeProcessStep.SELECTION_FORMAT_TEMPLATE;
                    // The annual/monthly choice is offered only for calendars that have at least
                    // one monthly and one annual template. For example, 2 monthly and 0 annual
                    // skips it.
                    case TypeProcessStep.SELECTION_FORMAT_TEMPLATE:
                        if (_MainHandle.FiltresTemplates.GroupeTypeTemplate == (int)BusinessLayer.TypeTemplate.CALENDRIER
                            && _MainHandle.FiltresTemplates.NombreCalendrierMensuel > 0
                            && _MainHandle.FiltresTemplates.NombreCalendrierAnnuel > 0)
                        {
                            Page pageSelectionCalendrierAnnuelMensuel = new PageChoixFiltreCalendrier(this._MainHandle.FiltresTemplates);
                            pageSelectionCalendrierAnnuelMensuel.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageSelectionCalendrierAnnuelMensuel;
                            this._CurrentStep = TypeProcessStep.SELECTION_CALENDRIER_ANNUEL_MENSUEL;
                            break;
                        }

                        goto case TypeProcessStep.SELECTION_CALENDRIER_ANNUEL_MENSUEL;
                    case TypeProcessStep.SELECTION_CALENDRIER_ANNUEL_MENSUEL:
                        // The template type page is skipped when there is at most one template
                        // type group.
                        if (this._MainHandle.FiltresTemplates.NombreGroupeTypeTemplate > 1)
                        {
                            Page pageChoixTypeTemplate = new PageChoixTypeTemplate(this._MainHandle.FiltresTemplates);
                            pageChoixTypeTemplate.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageChoixTypeTemplate;
                            this._CurrentStep = TypeProcessStep.SELECTION_TYPE_TEMPLATE;
                            break;
                        }
                        goto case TypeProcessStep.SELECTION_TYPE_TEMPLATE;
                    case TypeProcessStep.SELECTION_TYPE_TEMPLATE:

                        // On a local or offline kiosk with express orders enabled, the express
                        // choice page comes before the template types, as in the forward start
                        // from UNDEF. These two conditions have to stay alike for Previous to
                        // retrace Next.
                        if (App.MODE == ParamHelper.ApplicationTarget.BORNE && (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE) && App.ENVIRONNEMENT.Photographe.ExpressOn == true)
                        {
                            _MainHandle.Content = new PageChoixCommandeExpress(this._MainHandle.FiltresTemplates);
                            this._CurrentStep = TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                            break;
                        }
                        goto case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                    // Leaving the wizard backwards: the auto-save is deleted, the home page for
                    // the mode is shown, then the context is disposed, and the step returns to
                    // UNDEF so IsProcessRunning reports false. Example: a non-calendar order on a
                    // non-express setup with single paper, format and type groups reaches this
                    // case from SELECTION_TEMPLATE through every goto case in one event.
                    case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT:
                        BackupHelper.DeleteAutoSave();
                        if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                        {
                            _MainHandle.Content = new PageAccueilBorne();
                        }
                        else
                        {
                            _MainHandle.Content = new PageAccueil();
                        }

                        if (_MainHandle.Context != null)
                        {
                            _MainHandle.Context.Dispose();
                        }
                        this._CurrentStep = TypeProcessStep.UNDEF;
                        break;
                }
                // Set after the switch, even when a recursive call has already set it. An UNDEF
                // step matches no case here, yet the event is still marked handled.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Moves forward one step. Unlike Previous, it shows the format and paper pages without
        /// testing group counts. The annual/monthly page depends only on whether the template group
        /// is a calendar.
        /// </summary>
        private void NextStepHandler(object sender, RoutedEventArgs e)
        {
            if (_MainHandle.Context.TypeCommande == this._CommandeType)
            {
                switch (this._CurrentStep)
                {
                    // Entry point of the wizard: the first Next event for this order type starts
                    // here.
                    case TypeProcessStep.UNDEF:
                        if (App.MODE == ParamHelper.ApplicationTarget.BORNE && (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE) && App.ENVIRONNEMENT.Photographe.ExpressOn == true)
                        {
                            _MainHandle.Content = new PageChoixCommandeExpress(this._MainHandle.FiltresTemplates);
                            this._CurrentStep = TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT;
                        }
                        else
                        {
                        _MainHandle.Content = new PageChoixTypeTemplate(this._MainHandle.FiltresTemplates);
                        this._CurrentStep = TypeProcessStep.SELECTION_TYPE_TEMPLATE;
                        }
                        break;
                    // From the express choice the wizard continues to the template type page, the
                    // same page that UNDEF shows outside express kiosks.
                    case TypeProcessStep.SELECTION_TYPE_DEVELOPPEMENT:
                        _MainHandle.Content = new PageChoixTypeTemplate(this._MainHandle.FiltresTemplates);
                        this._CurrentStep = TypeProcessStep.SELECTION_TYPE_TEMPLATE;
                        break;
                    case TypeProcessStep.SELECTION_TYPE_TEMPLATE:
                        // Non-calendar groups skip the annual/monthly page through goto case and
                        // land on the format page.
                        if (_MainHandle.FiltresTemplates.GroupeTypeTemplate == (int)BusinessLayer.TypeTemplate.CALENDRIER)
                        {
                            Page pageSelectionCalendrierAnnuelMensuel = new PageChoixFiltreCalendrier(this._MainHandle.FiltresTemplates);
                            pageSelectionCalendrierAnnuelMensuel.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageSelectionCalendrierAnnuelMensuel;
                            this._CurrentStep = TypeProcessStep.SELECTION_CALENDRIER_ANNUEL_MENSUEL;
                            break;
                        }

                        goto case TypeProcessStep.SELECTION_CALENDRIER_ANNUEL_MENSUEL;
                    case TypeProcessStep.SELECTION_CALENDRIER_ANNUEL_MENSUEL:
                        Page pageChoixFormat = new PageChoixFiltreGroupeProduit(GroupeProduitPhotographe.TypeGroupe.FORMAT, this._MainHandle.FiltresTemplates);
                        pageChoixFormat.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageChoixFormat;
                        this._CurrentStep = TypeProcessStep.SELECTION_FORMAT_TEMPLATE;
                        break;
                    case TypeProcessStep.SELECTION_FORMAT_TEMPLATE:
                        Page pageChoixTypePapier = new PageChoixFiltreGroupeProduit(GroupeProduitPhotographe.TypeGroupe.PAPIER, this._MainHandle.FiltresTemplates);
                        pageChoixTypePapier.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageChoixTypePapier;
                        this._CurrentStep = TypeProcessStep.SELECTION_TYPE_PAPIER_TEMPLATE;
                        break;
                    case TypeProcessStep.SELECTION_TYPE_PAPIER_TEMPLATE:

                        Page pageChoixAlbum = new PageChoixAlbum(PageChoixAlbum.TypeProduit.TEMPLATES, this._MainHandle.FiltresTemplates);
                        pageChoixAlbum.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageChoixAlbum;
                        this._CurrentStep = TypeProcessStep.SELECTION_TEMPLATE;
                        break;
                    case TypeProcessStep.SELECTION_TEMPLATE:

                        Page pageSelectionFondTemplates = new PageSelectionFondTemplate();
                        pageSelectionFondTemplates.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageSelectionFondTemplates;
                        this._CurrentStep = TypeProcessStep.SELECTION_FOND_TEMPLATE;
                        break;
                    case TypeProcessStep.SELECTION_FOND_TEMPLATE:

                        // The monthly calendar flag in the context, together with a calendar
                        // group, selects the grid branch. A calendar group without the flag uses
                        // the standard layout.
                        if (_MainHandle.FiltresTemplates.GroupeTypeTemplate == (int)BusinessLayer.TypeTemplate.CALENDRIER && _MainHandle.Context.CmdTptCalendrierMois)
                        {
                            Page pageSelectionGrilleCalendrier = new PageSelectionGrilleTemplateCalendrier(this._MainHandle.FiltresTemplates);
                            pageSelectionGrilleCalendrier.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageSelectionGrilleCalendrier;
                            this._CurrentStep = TypeProcessStep.SELECTION_GRILLE_CALENDRIER;
                        }
                        else
                        {

                            PageCompositionTemplate pageCompo = new PageCompositionTemplate();
                            pageCompo.DataContext = _MainHandle.Context;
                            _MainHandle.Content = pageCompo;
                            _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE;
                        }

                        break;
                    // Calendar branch order going forward: grid, then start month, then the
                    // calendar layout.
                    case TypeProcessStep.SELECTION_GRILLE_CALENDRIER:

                        Page pageSelecMoisDepartCalendrier = new PageSelectionMoisCalendrierDepart();
                        pageSelecMoisDepartCalendrier.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageSelecMoisDepartCalendrier;
                        this._CurrentStep = TypeProcessStep.SELECTION_MOIS_DEPART_CALENDRIER;

                        break;
                    case TypeProcessStep.SELECTION_MOIS_DEPART_CALENDRIER:

                        PageCompositionTemplateCalendrier pageCompoCalendrier = new PageCompositionTemplateCalendrier();
                        pageCompoCalendrier.DataContext = _MainHandle.Context;
                        _MainHandle.Content = pageCompoCalendrier;
                        _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER;

                        break;
                    // Both layouts lead to the same next step. MINIATURISTE goes straight to the
                    // summary, skipping name, phone and quantity; BORNE starts name entry. Any
                    // other mode leaves both the page and the step unchanged.
                    case TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE:
                    case TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER:

                        if (App.MODE == ParamHelper.ApplicationTarget.MINIATURISTE)
                        {
                            PageRecapCommandeAlbum pageRecap = new PageRecapCommandeAlbum();
                            pageRecap.DataContext = _MainHandle.Context;
                            _MainHandle.Content = pageRecap;
                            _CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                        }
                        else if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                        {
                            PageSaisieNom pageInputName = new PageSaisieNom(PageSaisieNom.TypeSaisie.NOMandREF);
                            pageInputName.DataContext = this._MainHandle.Context;
                            this._MainHandle.Content = pageInputName;
                            this._CurrentStep = TypeProcessStep.SAISIE_NOM;

                            // The step is already SAISIE_NOM, so the recursive call runs the
                            // SAISIE_NOM case and shows the phone page. If phone entry is also
                            // unavailable, a further call reaches the quantity page.
                            if (!_MainHandle.Context.IsSaisieNomAvailable)
                            {
                                //Appel récursif pour passer à l'étape suivante
                                NextStepHandler(sender, e);
                            }
                        }
                        break;
                    case TypeProcessStep.SAISIE_NOM:
                        PageSaisieNom pageInputTelephone = new PageSaisieNom(PageSaisieNom.TypeSaisie.TELEPHONE);
                        pageInputTelephone.DataContext = this._MainHandle.Context;
                        this._MainHandle.Content = pageInputTelephone;
                        this._CurrentStep = TypeProcessStep.SAISIE_TELEPHONE;

                        // Because the step is SAISIE_TELEPHONE before this test, the recursive
                        // call replaces the phone page with the quantity page.
                        if (!_MainHandle.Context.IsSaisieTelAvailable)
                        {
                            //Appel récursif pour passer à l'étape suivante
                            NextStepHandler(sender, e);
                        }
                        break;
                    case TypeProcessStep.SAISIE_TELEPHONE:

                        PageChoixQteAlbum pageChoixQte = new PageChoixQteAlbum(this._CommandeType);
                        pageChoixQte.DataContext = _MainHandle.Context;
                        _MainHandle.Content = pageChoixQte;
                        _CurrentStep = TypeProcessStep.CHOIX_QTE_TEMPLATE;
                        break;
                    // Quantity leads to the summary, which is the ENVOI_COMMANDE step in every
                    // mode.
                    case TypeProcessStep.CHOIX_QTE_TEMPLATE:

                        PageRecapCommandeAlbum pageRecapitulatif = new PageRecapCommandeAlbum();
                        pageRecapitulatif.DataContext = _MainHandle.Context;
                        _MainHandle.Content = pageRecapitulatif;
                        _CurrentStep = TypeProcessStep.ENVOI_COMMANDE;
                        break;
                    // Next on the summary ends the wizard. It does the same cleanup as leaving
                    // backwards from the first step: it deletes the auto-save, shows the home page
                    // for the mode, disposes the context and sets the step to UNDEF.
                    case TypeProcessStep.ENVOI_COMMANDE:

                        BackupHelper.DeleteAutoSave();
                        if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                        {
                            _MainHandle.Content = new PageAccueilBorne();
                        }
                        else
                        {
                            _MainHandle.Content = new PageAccueil();
                        }

                        if (_MainHandle.Context != null)
                        {
                            _MainHandle.Context.Dispose();
                        }

                        this._CurrentStep = TypeProcessStep.UNDEF;
                        break;
                }
                // Marked handled only inside the order type test, so events for other order types
                // pass through untouched.
                e.Handled = true;
            }
        }


        /// <summary>
        /// Resumes a saved order directly at its layout page by setting the step without going
        /// through the earlier pages. Later Previous events then walk back from the layout through
        /// the skip chain, using the rebuilt filter.
        /// </summary>
        private void RestoreHandler(object sender, RoutedEventArgs e)
        {
            if (_MainHandle.Context.TypeCommande == this._CommandeType)
            {
                // The Previous chain reads the template filter: it is rebuilt from the restored order.
                _MainHandle.FiltresTemplates = new FilterTemplateContext { GroupeTypeTemplate = _MainHandle.Context.TypeTemplate, Developpement = _MainHandle.Context.typeDeveloppemnt };

                // Unlike the other layout choices, only the context's monthly calendar flag is
                // tested here, not the filter group.
                if (_MainHandle.Context.CmdTptCalendrierMois)
                {
                    PageCompositionTemplateCalendrier pageCompoCalendrier = new PageCompositionTemplateCalendrier();
                    pageCompoCalendrier.DataContext = _MainHandle.Context;
                    _MainHandle.Content = pageCompoCalendrier;
                    _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE_CALENDRIER;
                }
                else
                {
                    PageCompositionTemplate pageCompoCommande = new PageCompositionTemplate();
                    pageCompoCommande.DataContext = _MainHandle.Context;
                    _MainHandle.Content = pageCompoCommande;
                    _CurrentStep = TypeProcessStep.RETOUCHE_MISE_EN_PAGE_TEMPLATE;
                }

            }
        }
    }

}
