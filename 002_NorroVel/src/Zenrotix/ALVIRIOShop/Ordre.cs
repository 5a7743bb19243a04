/*
 * Plain record for one line of an order, filled field by field by Commande.AjouterOrdre.
 */
namespace Zenrotix.ALVIRIOShop
{
	public class Ordre
	{		
		public Ordre()
		{ 
		}

		public string Numero;
		public int Quantite;
		public int Largeur;
		public int Longueur;
		public int Points;
		public int Channel;
		public decimal Prix;
	}
}
