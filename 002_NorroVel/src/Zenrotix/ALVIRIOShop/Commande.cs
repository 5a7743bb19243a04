/*
 * Holds one order as public fields: status, customer name, two four-line addresses, delivery
 * details, a comment and an integer balance. It also holds two untyped lists. The constructor
 * creates both lists empty, and AjouterOrdre builds an Ordre from its arguments and appends it to
 * Ordres.
 */
using System;
using System.Collections;

namespace Zenrotix.ALVIRIOShop
{
	public class Commande
	{		
		public Statut Statut;
		public string Numero;
		public string Reference;
		public DateTime Livraison;
		public bool EnvoiPoste;
		public string Commentaire;
		public string Nom;
		public string Prenom;
		public string AdrDom1;
		public string AdrDom2;
		public string AdrDom3;
		public string AdrDom4;
		public string AdrLivr1;
		public string AdrLivr2;
		public string AdrLivr3; 
		public string AdrLivr4;                              
		public string Libelle;
		public int Solde;

		/// <summary>
		/// Ordres is an ArrayList, so its entries are untyped. AjouterOrdre adds only Ordre
		/// objects, but any caller can add to this public field directly.
		/// </summary>
		public ArrayList Ordres;
		public ArrayList YRFilesNames;
	
		public Commande() 
		{
			Ordres = new ArrayList();
			YRFilesNames = new ArrayList();
		}

		/// <summary>
		/// largeur comes before longueur in the parameter list, so callers must keep that order.
		/// Values are copied without checks, and a repeated numero is added again as a separate
		/// entry.
		/// </summary>
		public void AjouterOrdre(string numero, int largeur, int longueur, int quantite, 
								 	int points, int channel, decimal prix)
		{
			Ordre ordre;

			ordre = new Ordre();
			ordre.Numero = numero;
			ordre.Longueur = longueur;
			ordre.Largeur = largeur;
			ordre.Quantite = quantite;
			ordre.Points = points;
			ordre.Channel = channel;
			ordre.Prix = prix;
			Ordres.Add(ordre);		
		}
	}
}
