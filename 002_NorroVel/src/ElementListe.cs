using System.Collections.Generic;
using System.Windows.Forms;

namespace NorroVel
{
    /// <summary>
    /// Elément de liste des assistants : le produit et son nom affiché.
    /// </summary>
    internal class ElementListe
    {
        public object Objet;
        private string _Nom;

        public ElementListe(object objet, string nom)
        {
            Objet = objet;
            _Nom = nom;
        }

        public override string ToString()
        {
            return _Nom;
        }

        /// <summary>
        /// Les produits cochés d'une liste.
        /// </summary>
        public static List<T> Coches<T>(CheckedListBox clb)
        {
            List<T> liste = new List<T>();
            foreach (ElementListe e in clb.CheckedItems)
            {
                liste.Add((T)e.Objet);
            }
            return liste;
        }
    }
}
