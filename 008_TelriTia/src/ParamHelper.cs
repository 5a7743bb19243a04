using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections;

namespace TelriTia
{
    /// <summary>
    /// Gestionnaire de paramètres de l'application.
    /// </summary>
    public class ParamHelper
    {
        /// <summary>
        /// Cibles d'application possibles.
        /// - STANDARD : Application standard.
        /// - BORNE : Application borne.
        /// - UNDEF : Cible non définie.
        /// </summary>
        public enum ApplicationTarget
        {
            STANDARD,
            BORNE,
            UNDEF,
            // Web ordering: album orders go from editing straight to the summary.
            WEB,
            // Names the order chains give to the desktop (consumer) application.
            CONSOMMATEUR = STANDARD,
            EXPRESS = STANDARD,
            MINIATURISTE = STANDARD,
            PHOTO = STANDARD
        }

        /// <summary>
        /// Variable globale représentant la cible d'application courante.
        /// Valeurs possibles :
        /// - STANDARD : Mode standard.
        /// - BORNE : Mode borne.
        /// - UNDEF (default) : Mode de l'application non défini.
        /// </summary>
        private static ApplicationTarget _ApplicationTarget = ApplicationTarget.UNDEF;

        /// <summary>
        /// Propriété en lecture seule retournant la cible d'application courante.
        /// </summary>
        public static ApplicationTarget CurrentApplicationTarget
        {
            get
            {
                return _ApplicationTarget;
            }
        }

        /// <summary>
        /// Liste des paramètres sous la forme d'un dictionnaire associant le nom du dictionnaire de ressources à un dictionnaire de ressources défini par une ou plusieurs valeurs pour des clés.
        /// </summary>
        private static SortedList<string, ResourceDictionary> _Parameters = null;

        /// <summary>
        /// Methode permettant de charger les paramètres pour une cible d'application donnée.
        /// </summary>
        /// <param name="target">
        /// Cible d'application dont on désire charger les propriétés :
        /// - STANDARD : Mode standard.
        /// - BORNE : Mode borne.
        /// </param>
        /// <returns>
        /// Flag indiquant si le chargement des paramètres s'est déroulé avec succès.
        /// </returns>
        public static bool LoadParameters(ApplicationTarget target)
        {
            // STANDARD installs an empty override list, so ApplyParameters changes nothing and
            // GetParameter falls back to the merged dictionaries. UNDEF or any other value leaves
            // the previous list as it was, which is initially null. The method returns true in
            // every case.
            if (target == ApplicationTarget.STANDARD)
            {
                _ApplicationTarget = target;
                _Parameters = new SortedList<string, ResourceDictionary>();

            }
            else if (target == ApplicationTarget.BORNE)
            {
                _ApplicationTarget = target;
                _Parameters = new SortedList<string, ResourceDictionary>();

                // Each key of _Parameters must equal the Source string of an application merged
                // dictionary exactly as written, because ApplyParameters matches on
                // Source.OriginalString. An override set whose key matches no dictionary is
                // ignored.
                string keyParamXaml = "Parameters/Param.xaml";
                ResourceDictionary paramXaml = new ResourceDictionary();
                // Values are double literals because WPF size properties take double, and a boxed
                // int would fail when used for a Width or Height. ResourceDictionary.Add throws on
                // a duplicate key, so each key may appear only once per dictionary.
                paramXaml.Add("previewMinSize", 64.0);
                paramXaml.Add("previewDefaultSize", 104.0);
                paramXaml.Add("previewMaxSize", 256.0);
                paramXaml.Add("previewSmallSizeChange", 8.0);
                paramXaml.Add("previewLargeSizeChange", 24.0);
                paramXaml.Add("zoomCadreWidth", 224.0);
                paramXaml.Add("zoomCadreHeight", 40.0);
                // Rapprocher la frise de photos par rapport à la photo en cours
                paramXaml.Add("pageSelectionImagesGridListMargin", new Thickness(0, 20, 0, 0));
                paramXaml.Add("pageSelectionImagePhotoPremierePageNavigationAndZoomBarMinHeight", 32.0);
                // La largeur de l'image particulière (effets)
                paramXaml.Add("pageSelectionImagePhotoPremierePageEffectsWidth", 256.0);
                // Reduire la hauteur de l'image particulière (effets) : 70 -> 56
                paramXaml.Add("pageSelectionImagePhotoPremierePageEffectsHeight", 56.0);

                paramXaml.Add("pageEffectImageSlideAndValueWidth", 470.0);
                paramXaml.Add("pageEffectImageSlideAndValueHeight", 56.0);

                // Reduire la hauteur des barres des onglet des filtres, cadres, texte, effets : 80 -> 56
                paramXaml.Add("pageTriImagesBarreTriHeight", 56.0);
                paramXaml.Add("pageTriImagesBarreCadreHeight", 56.0);
                paramXaml.Add("pageTriImagesBarreEffetHeight", 56.0);
                paramXaml.Add("pageTriImagesBarreTexteHeight", 56.0);
                // Reduire la hauteur des bandeau proposant les différents fonds
                paramXaml.Add("ucPanneauSelectionFondsEtImagesChoiceButtonSize", 56.0);
                //  Reduire la taille des cases de positionnement d'image : 275x85 -> 192x64
                paramXaml.Add("positionImageMinWidth", 192.0);
                paramXaml.Add("positionImageMinHeight", 64.0);
                paramXaml.Add("positionImageWidth", 192.0);
                paramXaml.Add("positionImageHeight", 64.0);
                // Reduire la largeur de la palette de filtres d'image : 90 -> 65
                paramXaml.Add("pageTriImagesEffectsMinWidth", 56.0);
                paramXaml.Add("pageTriImagesEffectsMinHeight", 256.0);
                paramXaml.Add("pageTriImagesEffectsWidth", 65.0);
                // Augmenter la hauteur du panneau des filtres en raison de la disparition du titre : 255 -> 275
                paramXaml.Add("pageTriImagesEffectsHeight", 275.0);

                paramXaml.Add("pageTriImagesEffectsCloseable", false);

                // Redimenssionner le dialogue d'effets
                paramXaml.Add("pageModificationAlbumEffectsMinWidth", 48.0);
                // As in the other groups, each Min value is at most its matching size (48 ≤ 56,
                // 224 ≤ 256). In WPF a larger MinWidth or MinHeight overrides Width or Height.
                paramXaml.Add("pageModificationAlbumEffectsMinHeight", 224.0);
                paramXaml.Add("pageModificationAlbumEffectsWidth", 56.0);
                paramXaml.Add("pageModificationAlbumEffectsHeight", 256.0);

                // Redimensionner le dialogue de zoom, cadrage et miniature
                paramXaml.Add("pageModificationAlbumZoomMinWidth", 128.0);
                paramXaml.Add("pageModificationAlbumZoomMinHeight", 40.0);
                paramXaml.Add("pageModificationAlbumZoomWidth", 224.0);
                paramXaml.Add("pageModificationAlbumZoomHeight", 40.0);

                // Redimensionner le dialogue de recadrage du tirage
                paramXaml.Add("pageCadrageTirageBarreEffetsBoutonSize", 40.0);

                // Redimensionner les icônes de l'arborescence
                paramXaml.Add("treeviewIconSize", 65.0);
                

           
                _Parameters.Add(keyParamXaml, paramXaml);

                string keyCommonXaml = "Styles/Common.xaml";
                ResourceDictionary commonXaml = new ResourceDictionary();
                // Reduire la hauteur des boutons de navigation de la page composition effets ; initial 100
                commonXaml.Add("buttonPreviousNextHeight", 65.0);

                // Réduire la hauteur de la barre des boutons de navigation
                commonXaml.Add("navigationButtonBarHeight", 60.0);

                // Diminuer la taille des composants arrière de scroll
                commonXaml.Add("widthScrollBar", 36.0);
                commonXaml.Add("heightScrollBar", 36.0);

                // Diminuer la taille des boutons radios (plus petits que les autres boutons)
                commonXaml.Add("radioButtonSize", 36.0);

                // Supprimer le texte systémique des boutons par défaut
                commonXaml.Add("buttonMargin", new Thickness(-10, -15, -10, -10));

                commonXaml.Add("thumbSlideBarSize", 30.0);
                commonXaml.Add("bulletCheckBoxSize", 36.0);
                commonXaml.Add("pathBulletCheckBoxSize", 27.0);

                // Diminuer la taille des cases à valider
                commonXaml.Add("GridTreeWidth", 45.0);
                commonXaml.Add("GridTreeHeight", 39.0);

                _Parameters.Add(keyCommonXaml, commonXaml);

                #region TEMPLATES

                string productBarTemplatesXaml = "Templates/ProductBarTemplates.xaml";
                ResourceDictionary productBarTemplates = new ResourceDictionary();
                productBarTemplates.Add("productBarButtonWidth", 65.0);
                productBarTemplates.Add("productBarButtonHeight", 65.0);
                // The GridLength entries repeat the 65 of the double entries for row and column
                // definitions, which take GridLength, so change both together.
                productBarTemplates.Add("productBarButtonWidthGrd", new GridLength(65.0));
                productBarTemplates.Add("productBarButtonHeightGrd", new GridLength(65.0));
                // Marge de la barre de navigation de l'album conformément à l'application standard
                productBarTemplates.Add("productBarButtonMargin", new Thickness(-10));
                _Parameters.Add(productBarTemplatesXaml, productBarTemplates);

                #endregion
            }

            return true;
        }

        /// <summary>
        /// Méthode permettant d'appliquer les paramètres chargés en mémoire.
        /// </summary>
        /// <returns>
        /// Flag indiquant si l'application des paramètres s'est déroulée avec succès.
        /// </returns>
        public static bool ApplyParameters()
        {
            // Only keys already present in the target dictionary are overwritten, and unknown keys
            // are logged and skipped, so an override never adds a resource. Elements that already
            // resolved a StaticResource keep the old value, while DynamicResource references pick
            // up the replacement.
            ResourceDictionary mergedDictionary, configDictionary;
            foreach (ResourceDictionary dico in Application.Current.Resources.MergedDictionaries)
            {
                configDictionary = null;
                // Only the application's top-level merged dictionaries are scanned, each matched
                // by its Source string.
                if (_Parameters != null && _Parameters.ContainsKey(dico.Source.OriginalString))
                {
                    configDictionary = _Parameters[dico.Source.OriginalString];
                }

                if (configDictionary != null && configDictionary.Count > 0)
                {
                    mergedDictionary = dico;
                    foreach (string cles in configDictionary.Keys)
                    {
                        // A failure on one key is written to the console, and the loop goes on
                        // with the next key. The method still returns true.
                        try
                        {
                            if (mergedDictionary.Contains(cles))
                            {
                                Console.WriteLine(" Mise à jour de l'entrée " + cles + " du dictionnaire de ressources : " + mergedDictionary.Source.OriginalString);
                                Console.WriteLine("  - Valeur d'origine : " + mergedDictionary[cles].ToString() + "  - Nouvelle valeur : " + configDictionary[cles].ToString());
                                mergedDictionary[cles] = configDictionary[cles];
                            }
                            else
                            {
                                Console.WriteLine(" L'entrée " + cles + " n'existe pas pour le dictionnaire de ressources : " + mergedDictionary.Source.OriginalString);
                            }
                        }
                        catch (Exception exc)
                        {
                            Console.WriteLine(" Exc : " + exc.Message + " - " + exc.StackTrace);
                        }

                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Overrides are searched before the application resources. The SortedList enumerates its
        /// values in key order, so Parameters/Param.xaml is checked before Styles/Common.xaml and
        /// Templates/ProductBarTemplates.xaml. The first dictionary holding the key wins, and null
        /// is returned when none holds it.
        /// </summary>
        public static object GetParameter(string key)
        {
            //Le paramètre refere t-il un parametre surchargé dans les ressources ?
            // NB : les paramètres par défaut sont contenus dans les ressources
                // Pour que je puisse le surcharger, nous verifions dabord dans la sourcelist.
                if (_Parameters != null && _Parameters.Count > 0)
                {
                    foreach (ResourceDictionary resourceDictionary in _Parameters.Values)
                    {
                        if (resourceDictionary.Contains(key))
                        {
                            return resourceDictionary[key];
                        }                    
                    }
                }
                //Sinon je cherche dans les ressources
                foreach (ResourceDictionary mergedDictionary in Application.Current.Resources.MergedDictionaries)
                {
                    if (mergedDictionary.Contains(key))
                    {
                        return mergedDictionary[key];
                    }
                }
            return null;
        }

        public static object GetParameter(string source, string key)
        {
            return null;
        }

        public static double GetParameterDouble(string key)
        {
            try
            {
                object value = GetParameter(key);
                if (value != null)
                {
                    return Convert.ToDouble(value);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return 0;
        }


        public enum KioskType
        {
            INTERNET,
            LOCAL,
            OFFLINE,
            UNDEF,
            ONLINE = INTERNET
        }

    }
}
