/*
 * Shows the sales conditions text in a full-screen control where the user can accept, reject, save
 * it as a text file or print it. Accept and Reject are bubbling routed events, so any ancestor
 * element can handle the user's choice. The Accept button is enabled only once the scroll viewer
 * has no vertical scrollbar or has been scrolled to the bottom, and it is disabled again whenever
 * the scrollable height changes. Printing turns the text into a flow document and wraps its
 * paginator to draw a dated "Page x/y" footer on each page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using System.IO;
using System.Windows.Documents;
using System.Globalization;
using System.Windows.Media;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlVisuFullscreenCondVente.xaml
    /// </summary>
    public partial class UserControlVisuFullscreenCondVente : UserControl
    {
        /// <summary>
        /// Raised by the reject button and bubbles up from this control, so a parent can react with
        /// a handler attached on any ancestor.
        /// </summary>
        public static readonly RoutedEvent RejectEvent = EventManager.RegisterRoutedEvent("Reject", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlVisuFullscreenCondVente));

        public event RoutedEventHandler Reject
        {
            add { AddHandler(RejectEvent, value); }
            remove { RemoveHandler(RejectEvent, value); }
        }

        /// <summary>
        /// Raised by the accept button, which can only be clicked after acceptBtnUpdate has enabled
        /// it.
        /// </summary>
        public static readonly RoutedEvent AcceptEvent = EventManager.RegisterRoutedEvent("Accept", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlVisuFullscreenCondVente));

        public event RoutedEventHandler Accept
        {
            add { AddHandler(AcceptEvent, value); }
            remove { RemoveHandler(AcceptEvent, value); }
        }

        /// <summary>
        /// Registered with the name "TitleCGV" and read or written through Titre; it stays null
        /// until ChargementData runs.
        /// </summary>
        public static DependencyProperty TitreProperty = DependencyProperty.Register("TitleCGV", typeof(string), typeof(UserControlVisuFullscreenCondVente), new UIPropertyMetadata(null));
        /// <summary>
        /// The full sales conditions text; the private setter means only this control fills it,
        /// from App.ENVIRONNEMENT.ConditionsVente.
        /// </summary>
        public string DataMessage
        {
            get { return (string)GetValue(DataMessageProperty); }
            private set { SetValue(DataMessageProperty, value); }
        }

        public static DependencyProperty DataMessageProperty = DependencyProperty.Register("DataCGV", typeof(string), typeof(UserControlVisuFullscreenCondVente), new UIPropertyMetadata(null));
        public string Titre
        {
            get { return (string)GetValue(TitreProperty); }
            private set { SetValue(TitreProperty, value); }
        }

        /// <summary>
        /// Last ScrollableHeight seen by acceptBtnUpdate; a different value means content or
        /// viewport changed, so the user must reach the bottom again.
        /// </summary>
        private double m_scrollHeight;
        
        public UserControlVisuFullscreenCondVente()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Charge les données du message.
        /// </summary>
        private void ChargementData()
        {
            // An exception from any step is logged, and the assignments after the failing one are
            // skipped.
            try
            {
            	Titre = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Title", "Sales conditions");
                DataMessage = App.ENVIRONNEMENT.ConditionsVente;
                btnAccept.Content = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.BtnAccept", "Accept");
                btnReject2.Content = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.BtnReject", "Reject");
            	btnPrint.Content = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.BtnPrint", "Print");
            	btnSave.Content = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.BtnSave", "Save");
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
        }

        /// <summary>
        /// Chargement de la fenêtre
        /// </summary>
        private void UserControlVisuFullscreenCondVente_Loaded(object sender, RoutedEventArgs e)
        {
            ChargementData();
        }

        private void btnReject_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(RejectEvent);
            RaiseEvent(args);
        }

        private void btnAccept_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(AcceptEvent);
            RaiseEvent(args);
        }

        private static Forms.SaveFileDialog CreateSaveFileDialog()
        {
            // AddExtension is false, so the typed file name is used as is and ".txt" is not
            // appended; the filter holds two description|pattern pairs and FilterIndex 1 (1-based)
            // preselects the text-file entry.
            return new Forms.SaveFileDialog { InitialDirectory = BackupHelper.BackupPath, RestoreDirectory = true, AddExtension = false, DefaultExt = null, Filter = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreEnregistrementFiltreTexte", "Text files") + "|*.txt" + "|" + App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreEnregistrementFiltreAll", "All files") + "|*.*", FilterIndex = 1, Title = App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreEnregistrementChoixFichier", "Save the sales conditions as a text file") };
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Forms.SaveFileDialog dialog = CreateSaveFileDialog();

            Forms.DialogResult results = dialog.ShowDialog();
            // Cancel or any result other than OK returns without writing and without a message.
            if (results != Forms.DialogResult.OK) return;

            try
            { 
                // Creates or overwrites the chosen file, and the using block closes it before the
                // success message is shown.
                using (StreamWriter file = new StreamWriter(dialog.FileName))
                {
                    file.WriteLine(DataMessage);
                }
            }
            catch (Exception exception)
            {
                // The exception details are part of the default text only, passed to the
                // translator as its fallback.
                MessageBox.Show(App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.InfoErreurEnregistrement", "An error occured during sales conditions backup !\n\nDetails:\n" + exception.Message), App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreErreurEnregistrement", "Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                // Returning here keeps the success message from also appearing.
                return;
            }

            MessageBox.Show(App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.InfoEnregistrementEffectue", "Sales conditions have been successfully saved"), App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreEnregistrementEffectue", "Sales conditions saved"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            { 
                PrintDialog printDialog = new PrintDialog();
                bool? result = printDialog.ShowDialog();
                // A null result (dialog closed) and false are both treated as cancel.
                if (!result.GetValueOrDefault()) return;

                var flowDocument = new FlowDocument();
                // The bottom padding is larger than the other sides to leave room for the footer,
                // drawn 30 units above the page's bottom edge.
                flowDocument.PagePadding = new Thickness(30, 30, 30, 55);
                // A column width equal to the printable width keeps the text in a single column
                // per page.
                flowDocument.ColumnWidth = printDialog.PrintableAreaWidth;
                flowDocument.PageHeight = printDialog.PrintableAreaHeight;
                flowDocument.PageWidth = printDialog.PrintableAreaWidth;
                // If DataMessage is null, this call throws and the catch below shows the print
                // error message.
                string message = DataMessage.ToString();
                // Splits on '\n' only, and each line becomes its own zero-margin paragraph, so
                // lines print without extra spacing and empty lines stay as blank paragraphs.
                foreach (string s in message.Split(new char[] { '\n' }))
                {
                    Paragraph p = new Paragraph();
                    p.Margin = new Thickness(0);
                    p.Inlines.Add(new Run(s));
                    flowDocument.Blocks.Add(p);
                }
                var paginator = new HeaderedFlowDocumentPaginator(flowDocument);
                // Paginates the whole document up front so PageCount is already final when GetPage
                // writes "Page x/y".
                paginator.ComputePageCount();
                // The second argument is the description of the print job.
                printDialog.PrintDocument(paginator, App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Title", "Sales conditions"));
            }
            catch (Exception exception)
            {
                MessageBox.Show(App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.InfoErreurImpression", "An error occured during sales conditions printing !\n\nDetails:\n" + exception.Message), App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreErreurImpression", "Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }


            MessageBox.Show(App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.InfoImpressionEffectuee", "Sales conditions have been successfully printed"), App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Message.TitreImpressionEffectuee", "Sales conditions printed"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Delegates page count, size and source to the flow document's own paginator and changes
        /// only GetPage, which overlays a footer on each page.
        /// </summary>
        public class HeaderedFlowDocumentPaginator : DocumentPaginator
        {
            private DocumentPaginator flowDocumentpaginator;
            private DateTime date;

            public HeaderedFlowDocumentPaginator(FlowDocument document)
            {
                this.flowDocumentpaginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
                // Captured once, so every page of one print job shows the same timestamp.
                this.date = DateTime.Now;
            }

            public override bool IsPageCountValid
            {
                get { return this.flowDocumentpaginator.IsPageCountValid; }
            }

            public override int PageCount
            {
                get { return this.flowDocumentpaginator.PageCount; }
            }

            public override System.Windows.Size PageSize
            {
                get { return this.flowDocumentpaginator.PageSize; }
                set { this.flowDocumentpaginator.PageSize = value; }
            }

            public override IDocumentPaginatorSource Source
            {
                get { return this.flowDocumentpaginator.Source; }
            }

            public override DocumentPage GetPage(int pageNumber)
            {
                // The original page visual goes into a container first, and the footer is added
                // after it so it is drawn on top.
                DocumentPage page = this.flowDocumentpaginator.GetPage(pageNumber);
                ContainerVisual newpage = new ContainerVisual();
                newpage.Children.Add(page.Visual);

                DrawingVisual header = new DrawingVisual();
                using (DrawingContext dc = header.RenderOpen())
                {
                    var typeface = new Typeface("Trebuchet MS");

                    // In the default text, {0} is the captured date, {1} the 1-based page number
                    // and {2} PageCount; for example the third of five pages has pageNumber 2 and
                    // shows "Page 3/5".
                    FormattedText pageNumberText = new FormattedText(
                        App.TRANSLATOR.GetTranslationDflt("UserControlCondVente.Impression.Footer", "Sales conditions - {0} - Page {1}/{2}", date, pageNumber + 1, PageCount),
                        CultureInfo.CurrentCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        typeface,
                        14,
                        Brushes.Black);
                    // Right-aligns the footer 30 units in from the right and bottom edges: on a
                    // page 816 wide with text 300 wide, x is 816 - 300 - 30 = 486.
                    dc.DrawText(pageNumberText, new System.Windows.Point(page.Size.Width - pageNumberText.Width - 30, page.Size.Height - pageNumberText.Height - 30));
                }

                newpage.Children.Add(header);
                return new DocumentPage(newpage);
            }
        }

        /// <summary>
        /// Each scroll re-checks whether the bottom has been reached.
        /// </summary>
        private void scrViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this.acceptBtnUpdate();
        }

        private void scrViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A size change resets acceptance: the button is disabled and the stored height
            // cleared before re-checking, so acceptBtnUpdate enables it at once if no scrollbar is
            // needed any more.
            btnAccept.IsEnabled = false;
            m_scrollHeight = 0;

            this.acceptBtnUpdate();
        }

        /// <summary>
        /// Enables Accept when there is no vertical scrollbar or the offset equals
        /// ScrollableHeight; for example, with ScrollableHeight 800, scrolling to offset 800
        /// enables it, and if the content grows to 1200 it is disabled until offset 1200 is
        /// reached.
        /// </summary>
        private void acceptBtnUpdate()
        {
            if (scrViewer.ScrollableHeight != m_scrollHeight)
            {
                btnAccept.IsEnabled = false;
                m_scrollHeight = scrViewer.ScrollableHeight;
            }

            // Once enabled, the button stays enabled while the height is unchanged, even if the
            // user scrolls back up.
            if (btnAccept.IsEnabled) return;

            if (scrViewer.ComputedVerticalScrollBarVisibility != System.Windows.Visibility.Visible)
            {
                btnAccept.IsEnabled = true;
                m_scrollHeight = scrViewer.ScrollableHeight;
            }
            else if (scrViewer.VerticalOffset == scrViewer.ScrollableHeight)
            {
                btnAccept.IsEnabled = true;
                m_scrollHeight = scrViewer.ScrollableHeight;
            }
        }
    }
}
