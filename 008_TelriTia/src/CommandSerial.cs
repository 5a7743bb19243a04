/*
 * Holds one order as a flat set of get/set properties so it can be written and read back by
 * XmlSerializer: order type, customer, print delay, tariff type, total price, delivery address,
 * the order, album and template objects and the order lines. Setters store values as given, with
 * no checks or change notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Xml.Serialization;
using System.Windows.Ink;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
   /// <summary>
   /// The XmlInclude list tells XmlSerializer which derived frame and page types may appear where
   /// base-typed members hold them; an instance of an unlisted derived type makes serialization
   /// fail.
   /// </summary>
   [System.Serializable()]
   [XmlInclude(typeof(CommandeAlbumCadre))]
   [XmlInclude(typeof(CommandeTemplateCadre))]
   [XmlInclude(typeof(CadreAlbumData))]
   [XmlInclude(typeof(CommandeAlbumPage))]
   [XmlInclude(typeof(PageAlbumData))]
   public class CommandSerial
   {
      Commande.TypeCommande _TypeCommande;
      Consommateur _Consommateur;
      int _DelaiTirage;
      Tarif.TypeTarif _TypeTarif;
      decimal _PrixTotalCommande;
      Adresse _AdresseLivraison;
      Commande _Commande;
      CommandeAlbum _CommandeAlbum;
      CommandeTemplate _CommandeTemplate;
      /// <summary>
      /// Starts null and is never created here, so code reading ListLigneDeCommande must handle
      /// null when no list was assigned.
      /// </summary>
      List<LigneDeCommande> _ListLigneDeCommande;

      public Commande.TypeCommande TypeCommande
      {
         get { return _TypeCommande; }
         set { _TypeCommande = value; }
      }
      public Consommateur Consommateur
      {
         get { return _Consommateur; }
         set { _Consommateur = value; }
      }
      public int DelaiTirage
      {
         get { return _DelaiTirage; }
         set { _DelaiTirage = value; }
      }
      public Tarif.TypeTarif TypeTarif
      {
         get { return _TypeTarif; }
         set { _TypeTarif = value; }
      }
      public decimal PrixTotalCommande
      {
         get { return _PrixTotalCommande; }
         set { _PrixTotalCommande = value; }
      }
      public Adresse AdresseLivraison
      {
         get { return _AdresseLivraison; }
         set { _AdresseLivraison = value; }
      }
      public Commande Commande
      {
         get { return _Commande; }
         set { _Commande = value; }
      }
      public CommandeAlbum CommandeAlbum
      {
         get { return _CommandeAlbum; }
         set { _CommandeAlbum = value; }
      }
      public CommandeTemplate CommandeTemplate
      {
         get { return _CommandeTemplate; }
         set { _CommandeTemplate = value; }
      }

      [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
      public List<LigneDeCommande> ListLigneDeCommande
      {
         get { return _ListLigneDeCommande; }
         set { _ListLigneDeCommande = value; }
      }
      /// <summary>
      /// Sets only the order type; every other member keeps its default (null, 0 or 0m).
      /// </summary>
      public CommandSerial(Commande.TypeCommande type)
      {
         _TypeCommande = type;
      }
      /// <summary>
      /// XmlSerializer needs this public parameterless constructor to create the object when
      /// deserializing.
      /// </summary>
      public CommandSerial()
      {
      }
   }
}
