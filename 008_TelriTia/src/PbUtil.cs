/*
 * Gathers static helpers for a photo-ordering application: print-quality grading, print-size
 * labels, filter lists of formats, paper groups, margins and album shapes, template matching,
 * tariff and album-price lookup, card-field scrambling, image counting in mixed collections, and
 * filling the text properties of user controls from a translator. Most methods read shared state
 * from App.ENVIRONNEMENT, mainly Templates (the Tirage products for templates), TemplatesZenrotix,
 * TemplatesCalendrier, Channels and the group lists. If one of those lists is null, the template
 * methods return an empty list. Template matching always compares sizes with the smaller side
 * first, so 100x150 and 150x100 count as the same size. The overloads without a translator read
 * App.TRANSLATOR and pass it on to the matching overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using Zenrotix.TelriTia.Tools;
using System.CodeDom.Compiler;
using System.Security;
using System.Threading;
using System.Collections.ObjectModel;
using System.Windows;

namespace TelriTia
{
    public static class PbUtil
    {
        /// <summary>
        /// Returns true for exceptions that leave the process in a state where it should not go on;
        /// the `is` tests also match subclasses of these four types.
        /// </summary>
        public static bool IsCriticalException(Exception exception)
        {
            // Guards the argument before any type test; a null argument is handled by
            // Util.RequireNotNull.
            Util.RequireNotNull(exception, nameof(exception));

            return (exception is OutOfMemoryException ||
                    exception is StackOverflowException ||
                    exception is ThreadAbortException ||
                    exception is System.Runtime.InteropServices.SEHException);
        }



        /// <summary>
        /// Builds a print label from an optional size part and an optional prefix, each followed by
        /// a space. Example: ("Mat", 150, 100, true) gives "100x150 Mat ", and (null, 100, 150,
        /// false) gives "".
        /// </summary>
        public static string FormatNomTirage(string prefixe, int largeur, int longueur, bool afficherFormat)
        {
            string res = "";
            // The smaller dimension is always written first, so 150x100 and 100x150 get the same
            // label; when the sides are equal both branches give the same text.
            if (afficherFormat)
                res += ((largeur < longueur) ?
                    (largeur + "x" + longueur) :
                    (longueur + "x" + largeur)) + " ";

            // Turns bare carriage returns into CR LF pairs, but only when the prefix has no line
            // feed yet, so text that already has "\r\n" does not end up with "\r\r\n".
            if (prefixe != null && !prefixe.Contains("\n"))
                prefixe = prefixe.Replace("\r", "\r\n");
            // The prefix is added only when it is neither empty nor null; a prefix of spaces still
            // passes and gets a trailing space.
            res += (prefixe != "" && prefixe != null) ? prefixe + " " : "";
            return res;
        }

        /// <summary>
        /// Grades how well an image of width x height pixels fills a print, on a scale of 1
        /// (lowest) to 4, with 0 when the grade cannot be computed. The target size comes from the
        /// print's channel if it has positive dimensions, otherwise from the print itself.
        /// </summary>
        public static int GetQualite(Photographe photographe, Tirage tirage, int width, int height)
        {
            if (photographe == null || tirage == null) //Si le photographe ou le tirage est null
                return 0;
            Channel chanel = null;
            // A channel is looked up only for prints not bound to a kiosk printer; for the others
            // chanel stays null and the print's own size is used.
            if (tirage.ImprimanteBorneId == null)
                chanel = App.ENVIRONNEMENT.Channels.Find(ch => ch.Numero == tirage.Channel); //On récupère le channel associé                                   

            // Despite the name, this is pixels per centimetre: 300 dpi / 2.54 gives about 118.11.
            double TailleInches = Convert.ToDouble(photographe.ResolutionDpi) / 2.54;   // -> TailleInches = (Resolution/(0.393600787)) ... Cette valeur nous donne le nombre de pixel en une ligne d'un cm².
            int width_channel = 0;                          //} On initialise la largeur et la longueur du channel
            int height_channel = 0;                         //}

            if (chanel != null)
            {
                width_channel = chanel.Largeur;                 //} On modifie les valeurs de largeur et de longueur du
                height_channel = chanel.Longueur;               //} channel             
            }

            // This covers both a missing channel and a channel whose size is zero or negative.
            if (width_channel <= 0 || height_channel <= 0)  //Si les valeurs de largeur ou de longueur du channel sont nulles ou négatives
            {                                               //}
                width_channel = tirage.Largeur;             //} On modifie les valeurs de largeur 
                height_channel = tirage.Longueur;           //} et de longueur du tirage
            }

            // A print with no usable size gets 0, which keeps the division below from running with
            // a zero surface.
            if (width_channel <= 0 || height_channel <= 0)  //Si les valeurs de largeur ou de longueur du tirage sont encore dérisoires.
            {
                return 0;
            }

            // The pixels needed to fill the print at the photographer's resolution. The sides are
            // divided by 10 before being multiplied by pixels per cm. Example: 300 dpi on 100 x
            // 150 gives 1181.1 x 1771.65, about 2,092,496 pixels.
            double SurfaceDuChannel =
                TailleInches *							    //}
                ((Convert.ToDouble(width_channel) / 10.0)) *	    //} On a la surface de base du channel en cm²
                (TailleInches *							    //}
                ((Convert.ToDouble(height_channel) / 10.0)));     //} 

            // Percentage of the needed pixels that the image supplies. With the example above, a
            // 1200x1800 image gives 103 and grade 4, while an 800x600 image gives 23 and grade 1.
            int tmp = Convert.ToInt32((Convert.ToDouble(width * height) / SurfaceDuChannel) * 100);
            // Upper bounds are inclusive: 35 gives 1, 36 to 50 give 2, 51 to 75 give 3, and
            // anything above 75 gives 4.
            if (tmp <= 35)
                return 1;
            else if (tmp <= 50)
                return 2;
            else if (tmp <= 75)
                return 3;
            else
                return 4;
        }

        /// <summary>
        /// Returns one FormatTirage per distinct size among the prints, counting a size and its
        /// rotation as one format. A null list gives an empty result.
        /// </summary>
        public static List<FormatTirage> GetFormats(List<Tirage> tirages)
        {
            List<FormatTirage> res = new List<FormatTirage>();
            if (tirages != null)
            {
                foreach (Tirage t in tirages)
                {
                    // A print adds a format only if no existing entry has the same two sides in
                    // either order, so 100x150 and 150x100 give one entry, built from whichever
                    // comes first.
                    if (res.FindAll(format => (format.Largeur == t.Largeur && format.Longueur == t.Longueur) || (format.Largeur == t.Longueur && format.Longueur == t.Largeur)).Count == 0)
                    {
                        res.Add(new FormatTirage(t.Largeur, t.Longueur));
                    }
                }

                /* Tri des formats => le premier reste le premier, le reste est trié par ordre croissant de largeur. */
                if (res.Count > 1)
                {
                    // The first format found keeps position 0. Only the remainder is ordered
                    // through FormatTirage's own comparison.
                    FormatTirage format = res[0];

                    List<FormatTirage> tmpListe = res.GetRange(1, res.Count - 1);
                    tmpListe.Sort();

                    res.Clear();
                    res.Add(format);
                    res.AddRange(tmpListe);
                }
            }

            return res;
        }

        /// <summary>
        /// Keeps, from the environment's format groups for templates or for prints, each group used
        /// by at least one of the given prints, then sorts them. The tirages list must not be null.
        /// </summary>
        private static List<FiltreGroupeProduit> GetGroupesFormatsTiragesOuTemplates(List<Tirage> tirages, bool templates)
        {
            List<FiltreGroupeProduit> res = new List<FiltreGroupeProduit>();
            List<GroupeProduitPhotographe> ppps = templates ? App.ENVIRONNEMENT.GroupeTemplates_Formats : App.ENVIRONNEMENT.GroupeTirages_Formats;

            if (ppps != null)
            {
                foreach (GroupeProduitPhotographe groupe in ppps)
                {
                    // A group counts as used when a print's NumeroGroupeFormat equals the group's
                    // NumeroRessource. The group list is walked in order, so a group listed twice
                    // is added twice.
                    List<Tirage> tiragesValides = tirages.FindAll(t => t.NumeroGroupeFormat == groupe.NumeroRessource);
                    if (tiragesValides.Count > 0)
                    {
                        // Each kept group is wrapped together with its translated label, looked up
                        // from the group's type and resource number.
                        res.Add(new FiltreGroupeProduit(groupe, FiltreGroupeProduit.GetTranslationGroupeProduit(groupe.Type, groupe.NumeroRessource)));
                    }
                }
            }

            if (res.Count > 1)
                res.Sort();

            return res;
        }

        /// <summary>
        /// Format groups for ordinary prints.
        /// </summary>
        public static List<FiltreGroupeProduit> GetGroupesFormatsTirages(List<Tirage> tirages)
        {
            return GetGroupesFormatsTiragesOuTemplates(tirages, false);
        }

        /// <summary>
        /// Format groups for templates; same matching, but it reads the template group list.
        /// </summary>
        public static List<FiltreGroupeProduit> GetGroupesFormatsTemplates(List<Tirage> tirages)
        {
            return GetGroupesFormatsTiragesOuTemplates(tirages, true);
        }        

        /// <summary>
        /// Same algorithm as the format-group helper, but it matches prints on NumeroGroupePapier
        /// against the paper-type groups.
        /// </summary>
        private static List<FiltreGroupeProduit> GetGroupesTypesPapierTirages(List<Tirage> tirages, bool templates)
        {
            List<FiltreGroupeProduit> res = new List<FiltreGroupeProduit>();
            List<GroupeProduitPhotographe> ppps = templates ? App.ENVIRONNEMENT.GroupeTemplates_TypePapier : App.ENVIRONNEMENT.GroupeTirages_TypePapier;
            if (ppps != null)
            {
                foreach (GroupeProduitPhotographe groupe in ppps)
                {
                    List<Tirage> tiragesValides = tirages.FindAll(t => t.NumeroGroupePapier == groupe.NumeroRessource);
                    if (tiragesValides.Count > 0)
                    {
                        res.Add(new FiltreGroupeProduit(groupe, FiltreGroupeProduit.GetTranslationGroupeProduit(groupe.Type, groupe.NumeroRessource)));
                    }
                }
            }
            if (res.Count > 1)
                res.Sort();

            return res;
        }

        public static List<FiltreGroupeProduit> GetGroupesTypesPapierTirages(List<Tirage> tirages)
        {
            return GetGroupesTypesPapierTirages(tirages, false);
        }

        public static List<FiltreGroupeProduit> GetGroupesTypesPapierTemplates(List<Tirage> tirages)
        {
            return GetGroupesTypesPapierTirages(tirages, true);
        }

        /// <summary>
        /// Reads the same template paper-type groups as GetGroupesTypesPapierTemplates.
        /// </summary>
        public static List<FiltreGroupeProduit> GetGroupesTypesPapierTemplatesCalendrier(List<Tirage> tirages)
        {
            return GetGroupesTypesPapierTirages(tirages, true);
        }

        /// <summary>
        /// Returns the margin options the prints offer: [true], [false], [true, false] when both
        /// exist, or an empty list when there are no prints; true always comes first.
        /// </summary>
        public static List<bool> GetOptionAvecMargeTirages(List<Tirage> tirages)
        {
            List<bool> ret = new List<bool>();

            if (tirages.Exists(t => t.AvecMarges))
                ret.Add(true);
            if (tirages.Exists(t => !t.AvecMarges))
                ret.Add(false);

            return ret;
        }

        /// <summary>
        /// Lists the distinct album orientations (square, landscape, portrait) found among the
        /// albums, in order of first appearance. Every element must be an AlbumZenrotix, or the
        /// cast throws.
        /// </summary>
        public static List<TypeFormatAlbum> GetFormatAlbum(List<AlbumPhotographe> listeAlbumPhotographe)
        {
            List<TypeFormatAlbum> typeFormat = new List<TypeFormatAlbum>();
            foreach (AlbumPhotographe albumPhotographe in listeAlbumPhotographe)
            {
                // Once all three orientations are found, the rest of the list cannot add anything,
                // so the loop stops early.
                if (typeFormat.Contains(TypeFormatAlbum.CARRE) && typeFormat.Contains(TypeFormatAlbum.PAYSAGE) && typeFormat.Contains(TypeFormatAlbum.PORTRAIT))
                {
                    return typeFormat; // Si on a le type, on ne doit pas calculer toute la liste des album pour en ressortir
                }

                // FormatAlbum gets the page height first, then the width; the orientation comes
                // from its TypeFormat.
                FormatAlbum monFormat = new FormatAlbum(((AlbumZenrotix)albumPhotographe).HauteurPage, ((AlbumZenrotix)albumPhotographe).LargeurPage);

                if (!typeFormat.Contains(monFormat.TypeFormat))
                {
                    typeFormat.Add(monFormat.TypeFormat);
                }
            }
            return typeFormat;
        }

        /// <summary>
        /// Returns the cover textures offered by albums of the given orientation, RIGIDE before
        /// SOUPLE. Orientation is decided here by comparing page width and height directly.
        /// </summary>
        public static List<Textures> GetTextureAlbum(List<AlbumPhotographe> listeAlbumPhotographe, TypeFormatAlbum format)
        {
            List<Textures> typeTexture = new List<Textures>();
            List<AlbumPhotographe> listeAlbum = new List<AlbumPhotographe>();
            switch (format)
            {
                case TypeFormatAlbum.CARRE:
                    listeAlbum = listeAlbumPhotographe.FindAll(alb => ((AlbumZenrotix)alb).LargeurPage == ((AlbumZenrotix)alb).HauteurPage);
                    break;
                case TypeFormatAlbum.PAYSAGE:
                    listeAlbum = listeAlbumPhotographe.FindAll(alb => ((AlbumZenrotix)alb).LargeurPage > ((AlbumZenrotix)alb).HauteurPage);
                    break;
                case TypeFormatAlbum.PORTRAIT:
                    listeAlbum = listeAlbumPhotographe.FindAll(alb => ((AlbumZenrotix)alb).LargeurPage < ((AlbumZenrotix)alb).HauteurPage);
                    break;
                // Any other format value leaves listeAlbum empty, so the result is an empty list.
                default:
                    break;
            }

            if (listeAlbum.Exists(alb => ((AlbumZenrotix)alb).AlbNorTexture == AlbumZenrotix.Texture.RIGIDE))
            {
                typeTexture.Add(Textures.RIGIDE);
            }
            if (listeAlbum.Exists(alb => ((AlbumZenrotix)alb).AlbNorTexture == AlbumZenrotix.Texture.SOUPLE))
            {
                typeTexture.Add(Textures.SOUPLE);
            }
            return typeTexture;
        }

        // Un template sans langue est valable pour toutes les langues
        public static bool IsTemplateForCurrentLanguage(TemplateZenrotix template)
        {
            // The current language code comes from the translation table, not from system
            // settings.
            string codeLangueCourant = App.TRANSLATOR.GetTranslation("Common.CountryLanguageCode");
            if (!string.IsNullOrEmpty(template.CodeLangue))
            {
                // The comparison ignores case. A template that has a language is refused whenever
                // no current language code is known.
                if (string.IsNullOrEmpty(codeLangueCourant) || template.CodeLangue.ToLower() != codeLangueCourant.ToLower())
                    return false;
            }
            return true;
        }

        // Un template calendrier sans langue ou de langue "xx" est valable pour toutes les langues
        public static bool IsTemplateCalendrierForCurrentLanguage(TemplateCalendrier template)
        {
            string codeLangueCourant = App.TRANSLATOR.GetTranslation("Common.CountryLanguageCode");
            // "xx" works like an empty code and matches every language; the comparison is
            // case-insensitive.
            if (!string.IsNullOrEmpty(template.CodeLangue) && template.CodeLangue.ToLower() != "xx")
            {
                if (string.IsNullOrEmpty(codeLangueCourant) || template.CodeLangue.ToLower() != codeLangueCourant.ToLower())
                    return false;
            }
            return true;
        }

        //Méthode qui parcourt la collection des templates zenrotix pour ne conserver que ceux qui correspondent a la configuration reçue via le ServicePhotographe
        public static List<TemplateZenrotix> FilterAvailableTemplatesZenrotixs(List<TemplateZenrotix> lstTptNorIn)
        {
            // Collects, in input order, the templates that pass the language test and whose paper
            // size matches at least one template print from App.ENVIRONNEMENT.Templates.
            List<TemplateZenrotix> lsttpnAvailable = new List<TemplateZenrotix>();

            // On garde deja ceux qui ont matché leur langue avec la langue en cours du PAB
            if (App.ENVIRONNEMENT.Templates == null)
            {
                return lsttpnAvailable; // si pas de templates, alors rien de dispo
            }

            // On traite d'abord les templates ZENROTIX
            // On crée les couples demandés par les templates disponbiles
            List<TemplateSpec> lstSpecRT = new List<TemplateSpec>();
            // Orientation-normalised sizes (smaller side first) of month-calendar template prints;
            // Contains on Size keeps each size once.
            List<Size> lstSizeCal = new List<Size>();
            foreach (Tirage tira in App.ENVIRONNEMENT.Templates)
            {
                if (tira.TemplateCalendrierMois == true)
                {
                    Size s = new Size(Math.Min(tira.TemplateLargeur, tira.TemplateHauteur), Math.Max(tira.TemplateLargeur, tira.TemplateHauteur));
                    if (!lstSizeCal.Contains(s))
                        lstSizeCal.Add(s);

                }
                else
                {
                    // Other template prints are recorded with their size and whether they are
                    // double-sided. TemplateSpec's default struct equality lets Contains drop
                    // exact duplicates, while the same size with a different flag is kept twice.
                    TemplateSpec specRT = new TemplateSpec(Math.Min(tira.TemplateLargeur, tira.TemplateHauteur), Math.Max(tira.TemplateLargeur, tira.TemplateHauteur), tira.TemplateRectoVerso);
                    if (!lstSpecRT.Contains(specRT))
                        lstSpecRT.Add(specRT);
                }
            }

            // Matching
            foreach (TemplateZenrotix tptNor in lstTptNorIn)
            {
                if (IsTemplateForCurrentLanguage(tptNor) == true)  // On laisse passer ceux sans langue
                {
                    if ( tptNor.CalendrierMois == true)
                    {
                        // A month-calendar template only needs a calendar print of the same size,
                        // in either orientation.
                        List<Size> lsts = lstSizeCal.FindAll(s => s.Width == Math.Min(tptNor.LargeurPapier, tptNor.HauteurPapier) && s.Height == Math.Max(tptNor.LargeurPapier, tptNor.HauteurPapier));
                        if (lsts.Count == 0)
                            continue;
                    }
                    else
                    {
                        // A template can serve a double-sided print only if it has a back side
                        // with a positive vignette id.
                        bool bRectoVersoAllowed = (tptNor.VersoSD != null) && (tptNor.VersoSD.VignetteId > 0);
                        // The template passes if some print of its size is single-sided, or is
                        // double-sided and the template has a back. Example: with only a
                        // double-sided 100x150 print, a 150x100 template with no back is skipped.
                        List<TemplateSpec> lsts = lstSpecRT.FindAll(s => s.size.Width == Math.Min(tptNor.LargeurPapier, tptNor.HauteurPapier) && s.size.Height == Math.Max(tptNor.LargeurPapier, tptNor.HauteurPapier) &&
                                                                         (s.bRectoVerso == false || bRectoVersoAllowed == true));
                        if (lsts.Count == 0)
                            continue;
                    }

                    lsttpnAvailable.Add(tptNor);
                }
            }
            return lsttpnAvailable;
        }

        /// <summary>
        /// Both the template list and the template prints must have been received; otherwise the
        /// result is empty rather than null.
        /// </summary>
        public static List<TemplateZenrotix> GetAvailableTemplatesZenrotixs()
        {
            if (App.ENVIRONNEMENT.TemplatesZenrotix == null || App.ENVIRONNEMENT.Templates == null)
            {
                return new List<TemplateZenrotix>(); // Si on a pas défini et recu la liste des templates, on sort une liste vide
            }
            else
                return ( FilterAvailableTemplatesZenrotixs(App.ENVIRONNEMENT.TemplatesZenrotix));
        }

        /// <summary>
        /// Builds one type filter per distinct Type among the available templates, then sorts them
        /// with FiltreTypeTemplate's comparison.
        /// </summary>
        public static List<FiltreTypeTemplate> GetTypeTemplate()
        {
            List<FiltreTypeTemplate> res = new List<FiltreTypeTemplate>();

            foreach (TemplateZenrotix tptNor in GetAvailableTemplatesZenrotixs())
            {
                if (!res.Exists(t => t.NumeroRessource == tptNor.Type))
                {
                    FiltreTypeTemplate tmp = new FiltreTypeTemplate(tptNor.Type);
                    res.Add(tmp);
                }
            }

            if (res.Count > 1)
                res.Sort();

            return res;
        }

        /// <summary>
        /// Keeps the calendar templates that pass three tests: language (with "xx" as a wildcard),
        /// a month-calendar print of the same size in either orientation, and an Id that appears in
        /// the TemplateCalendrierIds of some month-calendar TemplateZenrotix.
        /// </summary>
        public static List<TemplateCalendrier> GetAvailableTemplatesCalendrier()
        {
            List<TemplateCalendrier> lstTptCalAvailable = new List<TemplateCalendrier>();
            if (App.ENVIRONNEMENT.TemplatesCalendrier == null || App.ENVIRONNEMENT.Templates == null)
            {
                return lstTptCalAvailable; // Si on a pas défini et recu la liste des templates, on sort une liste vide
            }

            // On crée les couples demandé par les templatmes disponibles
            List<Size> lstSizeCal = new List<Size>();
            foreach (Tirage tira in App.ENVIRONNEMENT.Templates)
            {
                if (tira.TemplateCalendrierMois == true)
                {
                    Size s = new Size(Math.Min(tira.TemplateLargeur, tira.TemplateHauteur), Math.Max(tira.TemplateLargeur, tira.TemplateHauteur));
                    if (!lstSizeCal.Contains(s))
                        lstSizeCal.Add(s);
                }
            }

            List<int> lstTypeCalAvailable = new List<int>();
            // Only month-calendar Zenrotix templates contribute ids; each id is stored once.
            foreach (TemplateZenrotix tpTpn in App.ENVIRONNEMENT.TemplatesZenrotix)
            {
                if (tpTpn.CalendrierMois == false)
                    continue;

                foreach (int tcid in tpTpn.TemplateCalendrierIds)
                {
                    if (!lstTypeCalAvailable.Contains(tcid))
                        lstTypeCalAvailable.Add(tcid);
                }
            }

            foreach (TemplateCalendrier tptCal in App.ENVIRONNEMENT.TemplatesCalendrier)
            {
                if (IsTemplateCalendrierForCurrentLanguage(tptCal) == true)  // On laisse passer ceux sans langue
                {
                    List<Size> lsts = lstSizeCal.FindAll(s => s.Width == Math.Min(tptCal.LargeurPapier, tptCal.HauteurPapier) && s.Height == Math.Max(tptCal.LargeurPapier, tptCal.HauteurPapier));
                    // Both the size and the id must match; a calendar template of a valid size
                    // that no Zenrotix template refers to is left out.
                    if (lsts.Count != 0 && lstTypeCalAvailable.Contains(tptCal.Id) == true)
                        lstTptCalAvailable.Add(tptCal);
                }
            }
            return lstTptCalAvailable;
        }

        /// <summary>
        /// Works in the opposite direction to FilterAvailableTemplatesZenrotixs: it returns the
        /// template prints (Tirage) that at least one usable Zenrotix template can fill. A
        /// typeTemplate of zero or less accepts every type.
        /// </summary>
        public static List<Tirage> GetTemplates(int typeTemplate)
        {
            List<Tirage> res = new List<Tirage>();


            if (App.ENVIRONNEMENT.TemplatesZenrotix == null || App.ENVIRONNEMENT.Templates == null)
            {
                return res; // si on a pas la liste des templates, on sort une liste vide

            }

            List<TemplateZenrotix> templatesZenrotix = App.ENVIRONNEMENT.TemplatesZenrotix.
                FindAll(tn => (typeTemplate <= 0) || (tn.Type == typeTemplate)); //On ne conserve que les templates dont on a le droit de se servir

            // On crée les couples demandé par les templatmes disponibles
            List<TemplateSpec> lstSpecRT = new List<TemplateSpec>();
            foreach (TemplateZenrotix tptNor in templatesZenrotix)
            {
                // Month-calendar templates and templates in another language add no spec here.
                if ((tptNor.CalendrierMois == false) && (IsTemplateForCurrentLanguage(tptNor) == true))  // On laisse passer ceux sans langue
                {
                    bool bRectoVersoAllowed = (tptNor.VersoSD != null) && (tptNor.VersoSD.VignetteId > 0);
                    // Here the flag means the template can do double-sided, which is the opposite
                    // of its meaning in FilterAvailableTemplatesZenrotixs, where it marks a
                    // double-sided print.
                    TemplateSpec TplSpec = new TemplateSpec(Math.Min(tptNor.LargeurPapier, tptNor.HauteurPapier), Math.Max(tptNor.LargeurPapier, tptNor.HauteurPapier), bRectoVersoAllowed);

                    // On ne met pas en double ce couple
                    if (!lstSpecRT.Contains(TplSpec))
                        lstSpecRT.Add(TplSpec);
                }

            }
            // Fin creation couple
            // Verification matching
            foreach (Tirage tpt in App.ENVIRONNEMENT.Templates)
            {
                if (tpt.TemplateCalendrierMois == false)
                {
                    // A single-sided print matches any template of its size. A double-sided print
                    // needs a template of its size that has a back.
                    List<TemplateSpec> lsts = lstSpecRT.FindAll(spec => (spec.size.Width == Math.Min(tpt.TemplateLargeur, tpt.TemplateHauteur)) && (spec.size.Height == Math.Max(tpt.TemplateLargeur, tpt.TemplateHauteur)) && (tpt.TemplateRectoVerso == false || spec.bRectoVerso == true) );
                    if (lsts.Count > 0)
                        res.Add(tpt);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the template prints whose calendar mode equals calendrierMensuel and whose size,
        /// in either orientation, matches a type 1 Zenrotix template of the same mode in the
        /// current language.
        /// </summary>
        public static List<Tirage> GetTemplatesCalendrier(bool calendrierMensuel)
        {
            // Only templates of Type 1 are considered here.
            int typeTemplate = 1;
            List<Tirage> res = new List<Tirage>();

            if (App.ENVIRONNEMENT.TemplatesZenrotix == null || App.ENVIRONNEMENT.Templates == null)
            {
                return res; // si on a pas la liste des templates, on sort une liste vide
            }

            List<TemplateZenrotix> templatesZenrotix = App.ENVIRONNEMENT.TemplatesZenrotix.
                FindAll(tn => tn.Type == typeTemplate);         //On ne conserve que les templates dont on a le droit de se servir

            // On crée les couples demandé par les templatmes disponibles
            List<Size> lstSizeCal = new List<Size>();
            foreach (TemplateZenrotix tptNor in templatesZenrotix)
            {
                if (IsTemplateForCurrentLanguage(tptNor) == true && tptNor.CalendrierMois == calendrierMensuel)  // On laisse passer ceux sans langue
                {
                    Size s = new Size(Math.Min(tptNor.LargeurPapier, tptNor.HauteurPapier), Math.Max(tptNor.LargeurPapier, tptNor.HauteurPapier));
                    // On ne met pas en double ce couple
                    if (!lstSizeCal.Contains(s))
                        lstSizeCal.Add(s);
                }

            }
            // Fin creation couple
            // Verification matching
            foreach (Tirage tpt in App.ENVIRONNEMENT.Templates)
            {
                // Prints in the other calendar mode are ignored, even when their size matches.
                if (tpt.TemplateCalendrierMois == calendrierMensuel)
                {
                    Size s = new Size(Math.Min(tpt.TemplateLargeur, tpt.TemplateHauteur), Math.Max(tpt.TemplateLargeur, tpt.TemplateHauteur));
                    if (lstSizeCal.Contains(s))
                        res.Add(tpt);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the Zenrotix templates of the given type whose paper matches the requested size
        /// in either orientation, in the current language. When rectoVerso is true, only templates
        /// with a back vignette are returned. TemplatesZenrotix must not be null.
        /// </summary>
        public static List<TemplateZenrotix> GetTemplatesZenrotix(int typeTemplate, int largeurPapier, int hauteurPapier, bool rectoVerso)
        {
            List<TemplateZenrotix> templatesZenrotix = App.ENVIRONNEMENT.TemplatesZenrotix.FindAll(tpt => (tpt.Type == typeTemplate)
                                                                                                   && (Math.Min(tpt.LargeurPapier, tpt.HauteurPapier) == Math.Min(largeurPapier, hauteurPapier))
                                                                                                   && (Math.Max(tpt.LargeurPapier, tpt.HauteurPapier) == Math.Max(largeurPapier, hauteurPapier))
                                                                                                   && (rectoVerso == false || (tpt.VersoSD != null && tpt.VersoSD.VignetteId > 0)));

            List<TemplateZenrotix> lstTemplatesZenrotix = new List<TemplateZenrotix>();
            foreach (TemplateZenrotix tptNor in templatesZenrotix)
            {
                if (IsTemplateForCurrentLanguage(tptNor) == true)
                {
                    lstTemplatesZenrotix.Add(tptNor);
                }
            }
            return lstTemplatesZenrotix;
        }

        public static List<TemplateZenrotix> GetTemplatesCalendrierZenrotix(bool calendrierMensuel, int largeurPapier, int hauteurPapier)
        {
            // Reuses the size and language filter for Type 1, never asking for double-sided.
            List<TemplateZenrotix> templatesZenrotix = GetTemplatesZenrotix(1, largeurPapier, hauteurPapier, false);
            List<TemplateZenrotix> calendriers = new List<TemplateZenrotix>();

            foreach (TemplateZenrotix tptNor in templatesZenrotix)
            {
                if (tptNor.CalendrierMois == calendrierMensuel)
                {
                    // A monthly calendar template is kept only if at least one TemplateCalendrier
                    // is linked to it; non-monthly ones need no link.
                    if (!calendrierMensuel || GetTemplatesCalendrierMensuel(tptNor).Count > 0)
                    {
                        calendriers.Add(tptNor);
                    }
                }
            }
            return calendriers;
        }

        /// <summary>
        /// Resolves the template's TemplateCalendrierIds against
        /// App.ENVIRONNEMENT.TemplatesCalendrier in id order. Every match for an id is added, an id
        /// with no match adds nothing, and a repeated id adds its matches again.
        /// </summary>
        public static List<TemplateCalendrier> GetTemplatesCalendrierMensuel(TemplateZenrotix tpn)
        {
            List<TemplateCalendrier> templatesCalendrier = new List<TemplateCalendrier>();

            if (tpn.TemplateCalendrierIds != null)
            {
                foreach (int templateCalendrierId in tpn.TemplateCalendrierIds)
                {
                    List<TemplateCalendrier> templatesCalendriertmp = App.ENVIRONNEMENT.TemplatesCalendrier.FindAll(tpt => tpt.Id == templateCalendrierId);
                    foreach (TemplateCalendrier templateCalendrier in templatesCalendriertmp)
                        templatesCalendrier.Add(templateCalendrier);
                }
            }

            return templatesCalendrier;
        }

        public static bool isTarifGratos(Tarif tarif)
        {
            // A free tariff is exactly: minimum quantity 1, zero cost in packs and zero price.
            return ((tarif.QuantiteMinimale == 1) && (tarif.CoutEnPacks == 0) && (tarif.CoutEnPrix == 0));
        }


        /* Retourne le tarif correspondant le mieux à la quantite.
         * Priorité aux gratos */
        public static List<Tarif> GetTarifApplique(List<Tarif> tarifs, int quantite, bool bGratosOk, int? tirageId)
        {
            // On recupère les 2 tarifs centraux, juste au-dessus et juste en dessous 
            Tarif tarifGratos = null;       // Tarif spécial gratos  (min = 1 et prix = 0)
            // Best tariff for the quantity: the first one whose range contains it, or else the one
            // whose nearer bound is closest.
            Tarif tarifQuantiteCentral = null;

            // Smallest distance seen so far. Because the test is strict, on a tie the earlier
            // tariff stays.
            int diffMax = int.MaxValue;
            // Only the first tariff that passes the tirageId filter is checked for being free; a
            // free tariff later in the list is treated as an ordinary range.
            bool bRemierTarif = true;

            foreach (Tarif tarif in tarifs)
            {
                // When a print id is given, tariffs for other prints are skipped before the
                // first-tariff test, so they never count as first.
                if (tirageId != null && tirageId.Value != tarif.TirageId)
                    continue;

                if (bRemierTarif == true)
                {
                    bRemierTarif = false;

                    if (isTarifGratos(tarif) == true)
                    {
                        // When free tariffs are not wanted, the first tariff is skipped entirely:
                        // it becomes neither the free nor the central tariff.
                        if (bGratosOk == false)
                            continue;

                        tarifGratos = tarif;
                        // When the quantity is within the free tariff's range, the loop ends with
                        // no central tariff, so the result holds only the free one. Otherwise the
                        // search continues among the other tariffs.
                        if (quantite > tarif.QuantiteMaximale)
                            continue;
                        else
                            break;
                    }
                }
                // Bounds are inclusive on both sides.
                if ((quantite >= tarif.QuantiteMinimale) && (quantite <= tarif.QuantiteMaximale))
                {
                    tarifQuantiteCentral = tarif;	//} On met à jour le tarif final
                    break;							//} Et on sort.
                }
                else
                {
                    // Distance to the nearer bound. Example: for quantity 120, ranges 2-9, 10-49
                    // and 50-99 give 111, 71 and 21, so 50-99 is chosen.
                    int diffCourant = Math.Min(Math.Abs(quantite - tarif.QuantiteMinimale), Math.Abs(quantite - tarif.QuantiteMaximale));
                    if (diffCourant < diffMax)
                    {
                        diffMax = diffCourant;
                        tarifQuantiteCentral = tarif;
                    }
                }
            }

            // The result has 0 to 2 entries, the free tariff first. Example: [free 1-1, 2-9,
            // 10-49] with quantity 20 gives [free, 10-49], and with quantity 1 gives [free].
            List<Tarif> res = new List<Tarif>();
            if (tarifGratos != null)
                res.Add(tarifGratos);
            if (tarifQuantiteCentral != null)
                res.Add(tarifQuantiteCentral);

            return res;
        }
        /// <summary>
        /// Default overload: free tariffs allowed and no print filter.
        /// </summary>
        public static List<Tarif> GetTarifApplique(List<Tarif> tarifs, int quantite)
        {
            return GetTarifApplique(tarifs, quantite, true, null);
        }

        /// <summary>
        /// Free tariffs are refused here, so the first element is the in-range or nearest paid
        /// tariff. An empty result throws an Exception.
        /// </summary>
        public static Tarif GetTarifAppliqueUnique(List<Tarif> tarifs, int quantite)
        {
            List<Tarif> tarifApp = GetTarifApplique(tarifs, quantite, false, null);
            if (tarifApp.Count == 0)
                throw new Exception("Tarif not found !");
            else
                return tarifApp[0];
        }



        /// <summary>
        /// Returns the album price whose quantity range contains quantite, among entries with the
        /// matching page-supplement flag. When none does, it returns the nearest one, and null when
        /// no entry has that flag.
        /// </summary>
        public static PrixAlbum GetPrixAlbum(List<PrixAlbum> prix, int quantite, bool estTarifPageSupplementaire)
        {
            PrixAlbum ret = prix.Find(p => (p.QuantiteMinimale <= quantite) && (p.QuantiteMaximale >= quantite) && (p.EstTarifPageSupplementaire == estTarifPageSupplementaire));

            if (ret == null)
            {
                // Recherche de l'element le plus proche
                int plusProcheQuantite = int.MaxValue;
                int quantiteRecherche;

                foreach (PrixAlbum prixTmp in prix)
                {
                    if (prixTmp.EstTarifPageSupplementaire != estTarifPageSupplementaire)
                        continue;

                    // Distance to the nearer bound of the range; the strict test below keeps the
                    // earlier entry on a tie.
                    quantiteRecherche = Math.Min(Math.Abs(quantite - prixTmp.QuantiteMinimale), Math.Abs(quantite - prixTmp.QuantiteMaximale));

                    if (quantiteRecherche < plusProcheQuantite)
                    {
                        plusProcheQuantite = quantiteRecherche;
                        ret = prixTmp;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Replaces each non-empty card field of the order in place with Util.XOR applied to it and
        /// a fixed key; null or empty fields are left as they are. The same key is used for all
        /// three fields.
        /// </summary>
        public static void CrytageInformationPaiementVAD(CommandePaymentVAD cmdVAD)
        {
            string cryptageKey = "CRYPTAGE_KEY_PLACEHOLDER";
            if (cmdVAD.NumeroCarte != null && cmdVAD.NumeroCarte.Length > 0)
            {
                cmdVAD.NumeroCarte = Util.XOR(cmdVAD.NumeroCarte, cryptageKey);
            }
            if (cmdVAD.FinValiditeCarte != null && cmdVAD.FinValiditeCarte.Length > 0)
            {
                cmdVAD.FinValiditeCarte = Util.XOR(cmdVAD.FinValiditeCarte, cryptageKey);
            }
            if (cmdVAD.CryptogrammeCarte != null && cmdVAD.CryptogrammeCarte.Length > 0)
            {
                cmdVAD.CryptogrammeCarte = Util.XOR(cmdVAD.CryptogrammeCarte, cryptageKey);
            }
        }

        #region ObservableCollectionExtension

        /// <summary>
        /// Méthode d'extension qui revoie le nombre d'image dans la collection
        /// </summary>
        /// <param name="value">La liste à parcourir</param>
        /// <returns></returns>
        public static int ImagesCount(this ObservableCollection<ImageOrSeparator> value)
        {
            // Only ImageFile items are counted; every other ImageOrSeparator, such as a separator,
            // is skipped.
            int count = 0;
            foreach (ImageOrSeparator item in value)
            {
                if (item is ImageFile)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Returns the ImageFile items of the collection in their original order, leaving out
        /// everything else.
        /// </summary>
        public static List<ImageFile> GetImageFiles(this ObservableCollection<ImageOrSeparator> value)
        {
            List<ImageFile> images = new List<ImageFile>();
            foreach (ImageOrSeparator item in value)
            {
                if (item is ImageFile)
                    images.Add(item as ImageFile);
            }

            return images;
        }

        #endregion        

        #region Translate

        /// <summary>
        /// Uses the application-wide translator, cast to Translator; the cast throws if
        /// App.TRANSLATOR is some other implementation.
        /// </summary>
        public static void Translate(this UserControlZoomEtPositionCadre ucZoom)
        {
            Translate(ucZoom, (Translator)App.TRANSLATOR);
        }

        /// <summary>
        /// Sets no text on this control.
        /// </summary>
        public static void Translate(this UserControlZoomEtPositionCadre ucZoom, Translator translator)
        {
        }

        public static void Translate(this UserControlPanneauSelectionFondsEtImages ucPanneau)
        {
            Translate(ucPanneau, (Translator)App.TRANSLATOR);
        }

        public static void Translate(this UserControlPanneauSelectionFondsEtImages ucPanneau, Translator translator)
        {
            // A null translator or control makes the call do nothing.
            if (translator != null && ucPanneau != null)
            {
                ucPanneau.TexteTitle = translator.GetTranslation("ControlPanneauSelectionImages.Titre");
                ucPanneau.TexteSelectionFonds = translator.GetTranslation("ControlPanneauSelectionImages.SelectionnerFonds");
                ucPanneau.TexteSelectionImages = translator.GetTranslation("ControlPanneauSelectionImages.SelectionnerImages");
                ucPanneau.TexteSelectionImagesDeco = translator.GetTranslation("ControlPanneauSelectionImages.SelectionnerImagesDeco");
                ucPanneau.TexteAppliquerFondGlobal = translator.GetTranslation("ControlPanneauSelectionImages.AppliquerFondGlobal");
                ucPanneau.TexteThumbSize = translator.GetTranslation("PageTriImages.lblTaille");
                ucPanneau.TexteToolTipSelectionFonds = translator.GetTranslation("ControlPanneauSelectionImages.ToolTipSelectionnerFonds");
                ucPanneau.TexteToolTipSelectionImages = translator.GetTranslation("ControlPanneauSelectionImages.ToolTipSelectionnerImages");
                // The tooltip for decorative images reuses the ordinary image tooltip, so this
                // line must run after the previous one.
                ucPanneau.TexteToolTipSelectionImagesDeco = ucPanneau.TexteToolTipSelectionImages;
            }
        }

        public static void Translate(this UserControlTirageEffects ucEff)
        {
            Translate(ucEff, (Translator)App.TRANSLATOR);
        }

        public static void Translate(this UserControlTirageEffects ucEff, Translator translator)
        {
            if (translator != null && ucEff != null)
            {
                ucEff.TexteTitre = translator.GetTranslation("Effets.TitreEffetsTirage");
                ucEff.TexteEffetRotationCadre90 = translator.GetTranslation("Effets.LibelleRotation90Cadre");
                ucEff.TexteRotationCadre90 = translator.GetTranslation("Effets.Rotation90Cadre");
                ucEff.TexteEffetRotationImage90 = translator.GetTranslation("Effets.LibelleRotation90Tirage");
                ucEff.TexteRotationImage90Droite = translator.GetTranslation("Effets.Rotation90Droite");
                ucEff.TexteRotationImage90Gauche = translator.GetTranslation("Effets.Rotation90Gauche");
                ucEff.TexteEffetRotationImage = translator.GetTranslation("Effets.LibelleRotationTirage");
                ucEff.TexteRotationImageDroite = translator.GetTranslation("Effets.RotationDroite");
                ucEff.TexteRotationImageGauche = translator.GetTranslation("Effets.RotationGauche");
                ucEff.TexteEffetSepiaOuNoirEtBlanc = translator.GetTranslation("Effets.LibelleNBEtSepia");
                ucEff.TexteNoirEtBlanc = translator.GetTranslation("Effets.NoirEtBlanc");
                ucEff.TexteSepia = translator.GetTranslation("Effets.Sepia");
                ucEff.TexteEffetYeuxRouge = translator.GetTranslation("Effets.LibelleCorrectionYeuxRouge");
                ucEff.TexteYeuxRougeON = translator.GetTranslation("Effets.CorrectionYeuxRougeOn");
                ucEff.TexteYeuxRougeOFF = translator.GetTranslation("Effets.CorrectionYeuxRougeOff");
                ucEff.TexteEffetZoom = translator.GetTranslation("Effets.LibelleZoom");
                ucEff.TexteEffetZoomMoins = translator.GetTranslation("Effets.ZoomMoins");
                ucEff.TexteEffetZoomPlus = translator.GetTranslation("Effets.ZoomPlus");
                ucEff.TexteEffetAnnulerOperation = translator.GetTranslation("Effets.AnnulerEffet");
                ucEff.TexteAnnulerOperation = translator.GetTranslation("Effets.AnnulerEffet");
                ucEff.TexteEffetBrightMoins = translator.GetTranslation("Effets.BrightMoins");
                ucEff.TexteEffetBrightPlus = translator.GetTranslation("Effets.BrightPlus");
                ucEff.TexteEffetBright = translator.GetTranslation("Effets.LibelleBright");
                // These three texts go through GetTranslationDflt, which takes a literal text as
                // its second argument, unlike the other keys.
                ucEff.TexteEffetFillInFitIn = translator.GetTranslationDflt("Effets.LibelleFillInFitIn", "#Fill In / Fit In");
                ucEff.TexteEffetFillIn = translator.GetTranslationDflt("Effets.FillIn", "#Fill In");
                ucEff.TexteEffetFitIn = translator.GetTranslationDflt("Effets.FitIn", "#Fit In");
            }
        }

        public static void Translate(this UserControlTirageFormat ucEff)
        {
            Translate(ucEff, (Translator)App.TRANSLATOR);
        }

        public static void Translate(this UserControlTirageFormat ucEff, Translator translator)
        {
            if (translator != null && ucEff != null)
            {
                ucEff.Titre = translator.GetTranslation("FormatsTirage.Titre");
                ucEff.TexteColonneQualite = translator.GetTranslation("FormatsTirage.Qualite");
                ucEff.TexteColonneQuantite = translator.GetTranslation("FormatsTirage.Quantite");
                ucEff.TexteColonneFormat = translator.GetTranslation("FormatsTirage.Format");
                ucEff.TexteColonneSupprimer = translator.GetTranslation("FormatsTirage.Supprimer");
                ucEff.TexteQualiteFaible = translator.GetTranslation("FormatsTirage.QualiteFaible");
                ucEff.TexteQualiteMoyenne = translator.GetTranslation("FormatsTirage.QualiteMoyenne");
                ucEff.TexteQualiteElevee = translator.GetTranslation("FormatsTirage.QualiteElevee");
                ucEff.TexteQualiteExcellente = translator.GetTranslation("FormatsTirage.QualiteExcellente");
                ucEff.TexteAjouterFormat = translator.GetTranslation("FormatsTirage.AjouterFormat");
            }
        }

        public static void Translate(this UserControlRecapCommande ucRecCmd)
        {
            Translate(ucRecCmd, (Translator)App.TRANSLATOR);
        }

        public static void Translate(this UserControlRecapCommande ucRecCmd, Translator translator)
        {
            // No null check here: a null control or translator throws NullReferenceException on
            // the first assignment.
            ucRecCmd.Titre = translator.GetTranslation("RecapCommande.Titre");
            ucRecCmd.TexteColonneDescription = translator.GetTranslation("RecapCommande.Description");
            ucRecCmd.TexteColonnePU = translator.GetTranslation("RecapCommande.PrixUnitaire");
            ucRecCmd.TexteColonneQuantite = translator.GetTranslation("RecapCommande.Quantite");
            ucRecCmd.TexteColonnePrixTotal = translator.GetTranslation("RecapCommande.PrixTotal");
        }

        public static void Translate(this UserControlCalibration ucCalibration)
        {
            Translate(ucCalibration, (Translator)App.TRANSLATOR);
        }

        public static void Translate(this UserControlCalibration ucCalibration, Translator translator)
        {
            // Like the order summary overload, this one has no null guard.
            ucCalibration.Titre = translator.GetTranslation("Calibration.Titre");
            ucCalibration.TexteInformationCalibration = translator.GetTranslation("Calibration.InformationCalibration");
            ucCalibration.TexteImageCalibration = translator.GetTranslation("Calibration.ImageCalibration");
        }

        /// <summary>
        /// These overloads exist only in the form that takes an explicit translator.
        /// </summary>
        public static void Translate(this UCPageAlbumEffects ucPage, Translator translator)
        {
            if (translator != null && ucPage != null)
            {
                ucPage.TexteAddCadreImage = translator.GetTranslation("Effets.AjouterCadreImage");
                ucPage.TexteAddCadreTexte = translator.GetTranslation("Effets.AjouterCadreTexte");
            }
        }

        public static void Translate(this UCEffectTextArea ucText, Translator translator)
        {
            if (translator != null && ucText != null)
            {
                ucText.TextePolice = translator.GetTranslation("Effets.Police");
                ucText.TexteCouleurTexte = translator.GetTranslation("Effets.CouleurTexte");
                ucText.TexteCouleurFond = translator.GetTranslation("Effets.CouleurFond");
                ucText.TexteCouleurFondTransparent = translator.GetTranslation("Effets.CouleurFondTransparent");
                ucText.TexteGras = translator.GetTranslation("Effets.Gras");
                ucText.TexteItalique = translator.GetTranslation("Effets.Italique");
                ucText.TexteAlignementTexteGauche = translator.GetTranslation("Effets.AlignementTexteGauche");
                ucText.TexteAlignementTexteCentre = translator.GetTranslation("Effets.AlignementTexteCentre");
                ucText.TexteAlignementTexteDroite = translator.GetTranslation("Effets.AlignementTexteDroite");
            }
        }

        public static void Translate(this UCCadreEffects ucCadre, Translator translator)
        {
            if (translator != null && ucCadre != null)
            {
                // Shares its rotation, cancel and other "Effets" keys with the print and image
                // effect controls, so the same words show in all of them.
                ucCadre.TexteTitreCadre = translator.GetTranslation("Effets.TitreEffetsCadre");
                ucCadre.TexteForeground = translator.GetTranslation("Effets.Foreground");
                ucCadre.TexteBackground = translator.GetTranslation("Effets.Background");
                ucCadre.TexteRotationCadre90Gauche = translator.GetTranslation("Effets.Rotation90Gauche");
                ucCadre.TexteRotationCadre90Droite = translator.GetTranslation("Effets.Rotation90Droite");
                ucCadre.TexteRotationCadreGauche = translator.GetTranslation("Effets.RotationGauche");
                ucCadre.TexteRotationCadreDroite = translator.GetTranslation("Effets.RotationDroite");
                ucCadre.TexteAnnulerEffetCadre = translator.GetTranslation("Effets.AnnulerEffet");
                ucCadre.TexteSupprimerCadre = translator.GetTranslation("Effets.SupprimerCadre");
            }
        }

        public static void Translate(this UCImageEffects ucImage, Translator translator)
        {
            if (translator != null && ucImage != null)
            {
                ucImage.TexteTitreImage = translator.GetTranslation("Effets.TitreEffetsImage");
                ucImage.TexteRotationImage90Gauche = translator.GetTranslation("Effets.Rotation90Gauche");
                ucImage.TexteRotationImage90Droite = translator.GetTranslation("Effets.Rotation90Droite");
                ucImage.TexteNoirEtBlanc = translator.GetTranslation("Effets.NoirEtBlanc");
                ucImage.TexteSepia = translator.GetTranslation("Effets.Sepia");
                ucImage.TexteLightness = translator.GetTranslation("Effets.LibelleBright");
                ucImage.TexteRotationImageGauche = translator.GetTranslation("Effets.RotationGauche");
                ucImage.TexteRotationImageDroite = translator.GetTranslation("Effets.RotationDroite");
                ucImage.TexteAnnulerEffetImage = translator.GetTranslation("Effets.AnnulerEffet");
                ucImage.TexteSupprimerImage = translator.GetTranslation("Effets.SupprimerImage");
            }
        }

        public static void Translate(this UCLisereEffects ucLisere, Translator translator)
        {
            if (translator != null && ucLisere != null)
            {
                // Sets the colour and size labels, plus the four "apply to frames" labels: photo
                // and text frames, for the page and for the whole album.
                ucLisere.TexteSelectionCouleur = translator.GetTranslation("Effets.LisereCouleur");
                ucLisere.TexteSelectionTaille = translator.GetTranslation("Effets.LisereTaille");
                ucLisere.TexteAppliquerParametreCadresPhotoPage = translator.GetTranslation("Effets.LisereAppliquerCadresPhotoPage");
                ucLisere.TexteAppliquerParametreCadresTextePage = translator.GetTranslation("Effets.LisereAppliquerCadresTextePage");
                ucLisere.TexteAppliquerParametreCadresPhotoAlbum = translator.GetTranslation("Effets.LisereAppliquerCadresPhotoAlbum");
                ucLisere.TexteAppliquerParametreCadresTexteAlbum = translator.GetTranslation("Effets.LisereAppliquerCadresTexteAlbum");
            }
        }
        #endregion

        /// <summary>
        /// Key for template matching: an orientation-normalised size plus a double-sided flag.
        /// Being a struct, it gets field-by-field equality by default, which List.Contains and the
        /// Find searches in this class rely on.
        /// </summary>
        private struct TemplateSpec
        {
            public Size size;
            public bool bRectoVerso;

            /// <summary>
            /// Callers pass the smaller side as width and the larger as height; the struct itself
            /// does not reorder them.
            /// </summary>
            public TemplateSpec(double width, double height, bool bRectoVerso)
            {
                size = new Size(width, height);
                this.bRectoVerso = bRectoVerso;
            }
        }
    }
}
