// The stand-in of the back-end service NorroVelService.svc: its own records, for what the contract's data types
// do not carry (the photographer's account, links between entities, the state of an order beyond Commande).
using System;
using System.Runtime.Serialization;

namespace NorroVelService
{
    /// <summary>A photographer's account: Login checks Password (plain) for this login.</summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorroVelService")]
    public class Compte
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Login { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int PhotographeId { get; set; }
    }

    /// <summary>
    /// An option module the photographer has purchased (Code PAYPAL, BOOK, TEMPLATE, ASSISTANT, MAIL, SUB CONT).
    /// The seed grants none and no operation adds one: ModuleAchete.xml in the data folder is written by whoever grants it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorroVelService")]
    public class ModuleAchete
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int PhotographeId { get; set; }
        [DataMember] public string Code { get; set; }
    }

    /// <summary>
    /// A link between entities, by kind (Genre):
    /// Gamme (A photographer, B AlbumZenrotixId),
    /// SousTraite (A photographer, B subcontracted photographer), AssistantAlbum (A assistant, B AlbumPhotographeId),
    /// AssistantTirage (A assistant, B print, C 1 for the default print), AssoAlbum (A consumer, B AlbumPhotographeId),
    /// AssoTirage (A consumer, B print), Groupe (A photographer, B NumeroRessource, C PositionAffichage, D TypeGroupe),
    /// CG / CV (A photographer, Texte general / sale conditions), Logo / Tarifs (A photographer, B VignetteId),
    /// Pack (A consumer, B Pack), ImageTemplate (A ImageTirage of templates).
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorroVelService")]
    public class Lien
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Genre { get; set; }
        [DataMember] public int A { get; set; }
        [DataMember] public int B { get; set; }
        [DataMember] public int C { get; set; }
        [DataMember] public int D { get; set; }
        [DataMember] public string Texte { get; set; }
    }

    /// <summary>What an order carries beyond Commande (Id is the order's id).</summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorroVelService")]
    public class EtatCommande
    {
        [DataMember] public int Id { get; set; }
        /// <summary>Status of the album / template production (ModifyOrderAlbumStatus / ModifyOrderTemplateStatus).</summary>
        [DataMember] public string StatutProduit { get; set; }
        [DataMember] public string TypeReglement { get; set; }
        [DataMember] public bool Purge { get; set; }
        [DataMember] public string StatutPayPal { get; set; }
        [DataMember] public string TokenPayPal { get; set; }
        [DataMember] public string PayerIdPayPal { get; set; }
        /// <summary>Mail jobs done (MailJobOkForNorroVel), as ";code;code;".</summary>
        [DataMember] public string MailsFaits { get; set; }
    }

    /// <summary>An error reported by a program (AddErrorLogInfo).</summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorroVelService")]
    public class Erreur
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public DateTime Date { get; set; }
        [DataMember] public string Login { get; set; }
        [DataMember] public string Module { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string Pile { get; set; }
        [DataMember] public int Niveau { get; set; }
    }

    /// <summary>Date of creation of a consumer account (InfoClient.CompteDateCrea); Id is the consumer's id.</summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/NorroVelService")]
    public class CreationCompte
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public DateTime Date { get; set; }
    }
}
