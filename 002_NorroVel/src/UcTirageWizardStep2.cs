using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcTirageWizardStep2 : UserControl
    {
        /// <summary>
        /// Référence de la fiche wizard parent
        /// </summary>
        private FrmTirageWizard _WizardParent = null;

        /// <summary>
        /// Référence du traducteur de fiche
        /// </summary>
        private Translator _Translator = null;

        /// <summary>
        /// Stocke la validité du numéro de channel
        /// </summary>
        private bool _CheckNumero = false;

        /// <summary>
        /// Stocke la validité de la largeur du channel
        /// </summary>
        private bool _CheckLargeur = false;

        /// <summary>
        /// Stocke la validité de la longueur du channel
        /// </summary>
        private bool _CheckLongueur = false;

        /// <summary>
        /// Stocke la validité du taux de resize
        /// </summary>
        private bool _CheckTxResize = false;

        /// <summary>
        /// Stocke la validité du taux de compression
        /// </summary>
        private bool _CheckTxCompression = false;

        /// <summary>
        /// Contient la liste des channels
        /// </summary>
        private List<Channel> Channels 
        {
            // These properties read and write the parent's TirageData, so every change made here
            // is shared with the other steps.
            get { return _WizardParent.TirageData.Channels; }
        }

        /// <summary>
        /// Contient le channel
        /// </summary>
        private Channel Channel
        {
            get { return _WizardParent.TirageData.Channel; }
            // The setter replaces the shared channel object instead of editing it.
            set { _WizardParent.TirageData.Channel = value; }
        }

        /// <summary>
        /// Contient la liste des imprimantes
        /// </summary>
        private List<ImprimanteBorne> Imprimantes
        {
            get { return _WizardParent.TirageData.Imprimantes; }
        }

        /// <summary>
        /// Contient l'imprimante
        /// </summary>
        private ImprimanteBorne Imprimante
        {
            get { return _WizardParent.TirageData.Imprimante; }
            set { _WizardParent.TirageData.Imprimante = value; }
        }

        /// <summary>
        /// Tirage en cours de création
        /// </summary>
        private Tirage Tirage
        {
            get { return _WizardParent.TirageData.Tirage; }
        }

        /// <summary>
        /// Numéro de cette étape
        /// </summary>
        public int Step
        {
            // This number, not the class name, is what the parent wizard receives for the title
            // and for Previous and Next.
            get { return 4; }
        }

        /// <summary>
        /// Indique si les tirages générés sont des template
        /// </summary>
        private bool TemplateMode
        {
            get
            {
                Tirage tir = Tirage;
                // Either kind of template hides the kiosk printer option.
                return (tir.Template || tir.TemplateCalendrierMois);
            }
        }

        /// <summary>
        /// Constructeur de la fiche
        /// </summary>
        /// <param name="wizardParent">Fiche wizard parent</param>
        /// <param name="translator">Traducteur de la fiche</param>
        public UcTirageWizardStep2(FrmTirageWizard wizardParent, Translator translator)
        {
            //Init
            InitializeComponent();

            //Stockage des paramètres 
            _WizardParent = wizardParent;  
            _Translator = translator;
            // Translation must run before FormaterTitreEtape, which reads lblTitle.Text as its
            // input.
            _Translator.Translation(this);

            //Formatage libellé
            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);

            // Récupérer les channels existants
            cboChannels.Items.Clear();
            if ((Channels != null) && (Channels.Count > 0))
            {
                TirageWizardChannel newChan;
                TirageWizardChannel chan = null;
                cboChannels.Sorted = false;

                foreach (var channel in Channels)
                {
                    newChan = new TirageWizardChannel(channel);
                    cboChannels.Items.Add(newChan);
                    // A channel being created carries an Id of zero or less (GererAffichage sets
                    // it to -1), so it never matches an existing entry.
                    if ((Channel != null) && (Channel.Id > 0) && (Channel.Id == channel.Id))
                    {
                        chan = newChan; 
                    }
                }
                // Sorting happens only after every item is added, and it sorts on ToString.
                // Because the channel number is zero-padded to three digits, alphabetical order
                // here matches numeric order for numbers 1 to 999.
                cboChannels.Sorted = true;
                // Selection is by reference to the wrapper built above. If no wrapper matched,
                // chan is null and the list opens with nothing selected.
                cboChannels.SelectedItem = chan;
            }

            // Récupérer les imprimantes
            cboImprimanteBorne.Items.Clear();
            // Kiosk printers are offered only outside template mode and only when some exist.
            // Otherwise the shared printer choice is cleared below.
            if ((!TemplateMode) && ((Imprimantes != null) && (Imprimantes.Count > 0)))
            {
                cboImprimanteBorne.Sorted = false;
                TirageWizardImpr impr = null;

                foreach (var imprimante in Imprimantes)
                {
                    TirageWizardImpr newImpr = new TirageWizardImpr(imprimante);
                    cboImprimanteBorne.Items.Add(newImpr);
                    if ((Imprimante != null) && (Imprimante.Id == imprimante.Id))
                    {
                        impr = newImpr; 
                    }
                }
                cboImprimanteBorne.Sorted = true;
                cboImprimanteBorne.SelectedItem = impr;
            }
            else
            {
                // Clearing both Imprimante and Tirage.ImprimanteBorneId keeps a stale kiosk
                // printer from surviving into a template job or a lab with no printers.
                cboImprimanteBorne.SelectedItem = null;
                Imprimante = null;
                Tirage.ImprimanteBorneId = null;
            }

            //Affichage imprimante
            if (TemplateMode)
            {
                rdoImprimanteBorne.Visible = false;
                cboImprimanteBorne.Visible = false;
            }
            else
            {
                rdoImprimanteBorne.Visible = true;
                cboImprimanteBorne.Visible = true;

                Tirage t = Tirage;
                // For a job that is already saved (Id > 0), the kind of destination is locked. A
                // job bound to a kiosk printer cannot switch to a channel, and a channel job
                // cannot switch to a kiosk printer.
                if (t.Id > 0)
                {
                    if (t.ImprimanteBorneId != null)
                    {
                        rdoCanalExistant.Enabled = false;
                        rdoNouveauCanal.Enabled = false;
                        cboChannels.Enabled = false; 
                    }
                    else
                    {
                        rdoImprimanteBorne.Enabled = false;
                        cboImprimanteBorne.Enabled = false; 
                    }
                }
            }

            // Charger la liste des largeurs de channels
            Util.RemplirComboLargeurChannel(cboLargeurChannel);


            // Sélectionner les options en fonction de ce qui a été sélectionné dans l'écran précédent
            rdoImprimanteBorne.Checked = (Imprimante != null ? true : false);
            // A saved channel (Id > 0) selects "existing". Anything with Id <= 0 selects "new".
            // Neither is chosen when a kiosk printer is set or the radio was disabled above.
            rdoCanalExistant.Checked = ((rdoCanalExistant.Enabled == true) && (Imprimante == null) && (Channel != null) && (Channel.Id > 0) ? true : false);
            rdoNouveauCanal.Checked = ((rdoNouveauCanal.Enabled == true) && (Imprimante == null) && (Channel != null) && (Channel.Id <= 0) ? true : false);

            // Gérer les radios cliqués
            rdoCanalExistant_CheckedChanged(null, null);
            rdoNouveauCanal_CheckedChanged(null, null);
            rdoImprimanteBorne_CheckedChanged(null, null);

            // This runs after the radios are set. Each assignment below fires the matching
            // TextChanged or SelectedIndexChanged handler, which sets the _Check flags and writes
            // the same values back into Channel.
            if ((Channel != null) && (Channel.Id <= 0))
            {
                txtNumChannel.Text = Channel.Numero.ToString();
                cboLargeurChannel.SelectedItem = Channel.Largeur;
                txtLongueurChannel.Text = Channel.Longueur.ToString();
                txtTxResizeChannel.Text = Channel.TauxReduction.ToString("0.00");
                txtTxCompressionChannel.Text = Channel.TauxCompression.ToString("0.00");
            }

            // Etat du bouton suivant
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Redéfinition de l'affichage lors d'un redémmarage de la fiche
        /// </summary>
        /// <param name="wizardParent">Fiche wizard parent</param>
        /// <param name="translator">Traducteur de la fiche</param>
        public void DisplayRestart(FrmTirageWizard wizardParent, Translator translator)
        {
            //Affichage imprimante
            if (TemplateMode)
            {
                // The job may have switched to template mode since this step was first built, so
                // the kiosk choice is hidden and cleared again here.
                rdoImprimanteBorne.Visible = false;
                cboImprimanteBorne.Visible = false;

                cboImprimanteBorne.SelectedItem = null;
                Imprimante = null;
                Tirage.ImprimanteBorneId = null;
                rdoImprimanteBorne.Checked = false;
            }
            else
            {
                rdoImprimanteBorne.Visible = true;
                cboImprimanteBorne.Visible = true;
            }
        }

        /// <summary>
        /// Gérer l'affichage
        /// </summary>
        private void GererAffichage()
        {
            // Griser ou dégriser les contrôles associés
            bool chanEnable = rdoCanalExistant.Checked; 
            bool newEnable = rdoNouveauCanal.Checked; 
            bool imprEnable = rdoImprimanteBorne.Checked;

            cboChannels.Enabled = chanEnable;
            pnlCreationChannel.Enabled = newEnable;
            cboImprimanteBorne.Enabled = imprEnable;

            // Id -1 is the marker that tells the constructor, and whatever reads TirageData, that
            // the channel is new and not one from the list. Channel must not be null when this
            // radio is checked.
            if (newEnable)
            {
                // Si création d'un nouveau channel, l'identifier via l'ID
                if (Channel.Id > 0)
                {
                    Channel = new Channel { PhotographeId = Channel.PhotographeId };
                    txtNumChannel_TextChanged(null, null);
                    cboLargeurChannel_SelectedIndexChanged(null, null);
                    txtLongueurChannel_TextChanged(null, null);
                    txtTxResizeChannel_TextChanged(null, null);
                    txtTxCompressionChannel_TextChanged(null, null);
                }
                Channel.Id = -1;
            }
            // Choosing either channel option drops the kiosk printer from the shared data, so the
            // job never carries both a channel and a printer.
            if ((newEnable) || (chanEnable))
            {
                cboImprimanteBorne.SelectedItem = null;
                Imprimante = null;
                Tirage.ImprimanteBorneId = null;
            }
        }

        /// <summary>
        /// Indique si la prochaine étape est permise
        /// </summary>
        /// <returns>Etat de l'étape</returns>
        private bool NextStepPossible()
        {
            if (rdoCanalExistant.Checked)
            {
                return (cboChannels.SelectedItem == null ? false : true);
            }
            else if (rdoNouveauCanal.Checked)
            {
                // All five flags start false and become true only through their change handlers. A
                // new channel therefore blocks Next until every field has been entered with a
                // valid value.
                return ((_CheckNumero) && (_CheckLargeur) && (_CheckLongueur) && (_CheckTxResize) && (_CheckTxCompression));
            }
            else
            {
                return ((rdoImprimanteBorne.Checked) && (cboImprimanteBorne.SelectedItem != null));
            }
        }

        /// <summary>
        /// Clic sur le radio canal exitant
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoCanalExistant_CheckedChanged(object sender, EventArgs e)
        {
            GererAffichage();
            cboChannels_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// Clic sur le radio nouveau canal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoNouveauCanal_CheckedChanged(object sender, EventArgs e)
        {
            GererAffichage();
        }

        /// <summary>
        /// Clic sur le radio imprimante borne
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoImprimanteBorne_CheckedChanged(object sender, EventArgs e)
        {
            GererAffichage();
            cboImprimanteBorne_SelectedValueChanged(null, null);
        }

        /// <summary>
        /// Opération exécutée lors d'un changement de valeur dans une zone Entier
        /// </summary>
        /// <param name="texte">Texte saisi</param>
        /// <param name="valeur">Entier renvoyé</param>
        /// <param name="valeurCorrecte">Test du saisi renvoyé</param>
        private void Entier_TextChanged(string texte, ref int valeur, ref bool valeurCorrecte)
        {
            Entier_TextChanged(texte, ref valeur, ref valeurCorrecte, false, 0, false, 0);
        }

        /// <summary>
        /// Opération exécutée lors d'un changement de valeur dans une zone Entier
        /// </summary>
        /// <param name="texte">Texte saisi</param>
        /// <param name="valeur">Entier renvoyé</param>
        /// <param name="valeurCorrecte">Test du saisi renvoyé</param>
        /// <param name="testValeurMini">Tester la valeur minimale ou non</param>
        /// <param name="valeurMini">Valeur minimale testée</param>
        /// <param name="testValeurMaxi">Tester la valeur maximale ou non</param>
        /// <param name="valeurMaxi">Valeur maximale testée</param>
        private void Entier_TextChanged(string texte, ref int valeur, ref bool valeurCorrecte, 
                                                                       bool testValeurMini, int valeurMini, 
                                                                       bool testValeurMaxi, int valeurMaxi)
        {
            // TryParse sets valeur to 0 and returns false for empty or non-numeric text. It
            // accepts surrounding spaces and a sign, so " 007" gives 7.
            valeurCorrecte = int.TryParse(texte, out valeur);
            // Both bounds are inclusive. With mini 1 and maxi 999, "0" is rejected and "1" and
            // "999" are accepted.
            if (testValeurMini) valeurCorrecte = ((valeurCorrecte) && (valeur >= valeurMini));
            if (testValeurMaxi) valeurCorrecte = ((valeurCorrecte) && (valeur <= valeurMaxi));

            // The button state is refreshed on every keystroke, so it always reflects the flag
            // just computed.
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Opération exécutée lors d'un changement de valeur dans une zone Double
        /// </summary>
        /// <param name="texte">Texte saisi</param>
        /// <param name="valeur">Double renvoyé</param>
        /// <param name="valeurCorrecte">Test du saisi renvoyé</param>
        private void Double_TextChanged(string texte, ref double valeur, ref bool valeurCorrecte)
        {
            Double_TextChanged(texte, ref valeur, ref valeurCorrecte, false, 0, false, 0);
        }

        /// <summary>
        /// Opération exécutée lors d'un changement de valeur dans une zone Double
        /// </summary>
        /// <param name="texte">Texte saisi</param>
        /// <param name="valeur">Double renvoyé</param>
        /// <param name="valeurCorrecte">Test du saisi renvoyé</param>
        /// <param name="testValeurMini">Tester la valeur minimale ou non</param>
        /// <param name="valeurMini">Valeur minimale testée</param>
        /// <param name="testValeurMaxi">Tester la valeur maximale ou non</param>
        /// <param name="valeurMaxi">Valeur maximale testée</param>
        private void Double_TextChanged(string texte, ref double valeur, ref bool valeurCorrecte, 
                                                                         bool testValeurMini, double valeurMini, 
                                                                         bool testValeurMaxi, double valeurMaxi)
        {
            valeurCorrecte = double.TryParse(Util.FormaterTextBoxDecimal(texte), out valeur);
            if (testValeurMini) valeurCorrecte = ((valeurCorrecte) && (valeur >= valeurMini));
            if (testValeurMaxi) valeurCorrecte = ((valeurCorrecte) && (valeur <= valeurMaxi));

            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Changement du numéro de canal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumChannel_TextChanged(object sender, EventArgs e)
        {
            int val = 0;
            // The range 1 to 999 matches the field's MaxLength of 3.
            Entier_TextChanged(txtNumChannel.Text, ref val, ref _CheckNumero, true, 1, true, 999);
            if (_CheckNumero) 
            {
                // Test d'existence si ok on continue
                foreach (var item in Channels)
                {
                    // A number already used by an existing channel is rejected, even though it is
                    // inside the range.
                    if (item.Numero == val)
                    {
                        _CheckNumero = false;
                        btnSuivant.Enabled = NextStepPossible();
                        return; 
                    }
                }

                // The number is written to Channel and Tirage only once it is valid and unused.
                // Invalid input leaves the previous values in place.
                Channel.Numero = val;
                Tirage.Channel = val;
            }
        }

        /// <summary>
        /// Changement de valeur de la largeur du channel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboLargeurChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            _CheckLargeur = cboLargeurChannel.SelectedItem == null ? false : true;

            // NextStepPossible reads only the flags, so refreshing before Channel.Largeur is
            // assigned is harmless.
            btnSuivant.Enabled = NextStepPossible();
            if (_CheckLargeur)
            {
                // Convert.ToInt32 turns the selected item, such as "152", into 152.
                Channel.Largeur = Convert.ToInt32(cboLargeurChannel.SelectedItem);
            }
        }

        /// <summary>
        /// Changement de valeur de la longueur du channel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLongueurChannel_TextChanged(object sender, EventArgs e)
        {
            int val = 0;
            // Unlike the channel number, a length of 0 is accepted. The range is 0 to 9999.
            Entier_TextChanged(txtLongueurChannel.Text, ref val, ref _CheckLongueur, true, 0, true, 9999);
            if (_CheckLongueur)
            {
                Channel.Longueur = val;
            }
        }

        /// <summary>
        /// Changement de valeur du taux de resize du channel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTxResizeChannel_TextChanged(object sender, EventArgs e)
        {
            double val = 0;
            // Both rates accept 0 to 999.99 inclusive, after the text is passed through
            // Util.FormaterTextBoxDecimal.
            Double_TextChanged(txtTxResizeChannel.Text, ref val, ref _CheckTxResize, true, 0, true, 999.99);
            if (_CheckTxResize)
            {
                Channel.TauxReduction = val;
            }
        }

        /// <summary>
        /// Changement de valeur du taux de compression du channel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTxCompressionChannel_TextChanged(object sender, EventArgs e)
        {
            double val = 0;
            Double_TextChanged(txtTxCompressionChannel.Text, ref val, ref _CheckTxCompression, true, 0, true, 999.99);
            if (_CheckTxCompression)
            {
                Channel.TauxCompression = val;
            }
        }

        /// <summary>
        /// Perte du focus sur le champ numéro de channel
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Evénement</param>
        private void txtNumChannel_Leave(object sender, EventArgs e)
        {
            // Si c'est incorrect, on ne fait rien
            if (_CheckNumero == false) return; 

            // The flag guard matters because int.Parse would throw on the text the flag rejected.
            // Reformatting normalises the display, for example "007" becomes "7". It also raises
            // TextChanged again with the same value.
            txtNumChannel.Text = int.Parse(txtNumChannel.Text).ToString("0");
        }

        /// <summary>
        /// Perte du focus sur le champ longueur de channel
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Evénement</param>
        private void txtLongueurChannel_Leave(object sender, EventArgs e)
        {
            // Si c'est incorrect, on ne fait rien
            if (_CheckLongueur == false) return; 

            txtLongueurChannel.Text = int.Parse(txtLongueurChannel.Text).ToString("0");
        }

        /// <summary>
        /// Perte du focus sur le champ tx resize de channel
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Evénement</param>
        private void txtTxResizeChannel_Leave(object sender, EventArgs e)
        {
            // Si c'est incorrect, on ne fait rien
            if (_CheckTxResize == false) return; 

            // The rate is redisplayed with two decimals in the current culture. For example, 3.5
            // is shown as "3.50" where the separator is a dot.
            txtTxResizeChannel.Text = double.Parse(Util.FormaterTextBoxDecimal(txtTxResizeChannel.Text)).ToString("0.00");
        }

        /// <summary>
        /// Perte du focus sur le champ tx compression de channel
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Evénement</param>
        private void txtTxCompressionChannel_Leave(object sender, EventArgs e)
        {
            // Si c'est incorrect, on ne fait rien
            if (_CheckTxCompression == false) return; 

            txtTxCompressionChannel.Text = double.Parse(Util.FormaterTextBoxDecimal(txtTxCompressionChannel.Text)).ToString("0.00");
        }

        /// <summary>
        /// Opération exécutée lors d'un changement de valeur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboChannels_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cboChannels.SelectedItem != null)
            {
                // From here on, Channel is the list's own object, so later edits through Channel
                // affect that instance.
                Channel = ((TirageWizardChannel)cboChannels.SelectedItem).Channel;
                // Tirage.Channel stores the channel number, not its Id.
                Tirage.Channel = Channel.Numero;
            }

            //Test si ok pour suivant
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Opération exécutée lors d'un changement de valeur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboImprimanteBorne_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cboImprimanteBorne.SelectedItem != null)
            {
                // Tirage.ImprimanteBorneId stores the printer's Id. A null selection leaves both
                // values unchanged.
                Imprimante = ((TirageWizardImpr)cboImprimanteBorne.SelectedItem).Imprimante;
                Tirage.ImprimanteBorneId = Imprimante.Id;
            }

            //Test si ok pour suivant
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Click sur le bouton précédent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(Step);
        }

        /// <summary>
        /// Click sur le bouton suivant
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(Step);
        }

        /// <summary>
        /// Gestion des touches dans les champs textes
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres</param>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            // Return moves focus to the next tab stop, searching nested controls, without
            // wrapping. On the last control, focus stays where it is.
            if (e.KeyCode == Keys.Return) _WizardParent.SelectNextControl(sender as Control, true, true, true, false);
        }

        /// <summary>
        /// Classe gérant l'affichage des channels dans la liste
        /// </summary>
        public class TirageWizardChannel
        {
            /// <summary>
            /// Variable stockant la référence au channel
            /// </summary>
            private Channel _Channel;

            /// <summary>
            /// Permet de récupérer le channel de cette classe
            /// </summary>
            public Channel Channel
            {
                get { return _Channel; }
            }

            /// <summary>
            /// Constructeur de la classe 
            /// </summary>
            /// <param name="channel">Channel associé</param>
            public TirageWizardChannel(Channel channel)
            {
                _Channel = channel;
            }

            /// <summary>
            /// Redéfinition de l'affichage de la classe 
            /// </summary>
            /// <returns>Chaîne représentant la classe</returns>
            public override string ToString()
            {
                // For number 5, size 152x1000 and rates 12.5 and 80, the text is "005 = 152x1000 -
                // 12.5/80(%)". The format "0.##" drops trailing zeros.
                return string.Format("{0} = {1}x{2} - {3}/{4}(%)",
                                     _Channel.Numero.ToString("000"),
                                     _Channel.Largeur.ToString(),
                                     _Channel.Longueur.ToString(),
                                     _Channel.TauxReduction.ToString("0.##"),
                                     _Channel.TauxCompression.ToString("0.##"));
            }
        }
        /// <summary>
        /// Classe gérant l'affichage des imprimantes dans la liste
        /// </summary>
        public class TirageWizardImpr
        {
            /// <summary>
            /// Variable stockant la référence à l'imprimante
            /// </summary>
            private ImprimanteBorne _Imprimante;

            /// <summary>
            /// Permet de récupérer l'imprimante de cette classe
            /// </summary>
            public ImprimanteBorne Imprimante
            {
                get { return _Imprimante; }
            }

            /// <summary>
            /// Constructeur de la classe 
            /// </summary>
            /// <param name="imprimante">Imprimante associée</param>
            public TirageWizardImpr(ImprimanteBorne imprimante)
            {
                _Imprimante = imprimante;
            }

            /// <summary>
            /// Redéfinition de l'affichage de la classe 
            /// </summary>
            /// <returns>Chaîne représentant la classe</returns>
            public override string ToString()
            {
                // When the label is null or empty, the Windows printer name is shown instead. This
                // text also sets the sort order of the list.
                return (!string.IsNullOrEmpty(_Imprimante.Libelle) ? _Imprimante.Libelle : _Imprimante.NomWindows);
            }
        }
    }
}
