/*
 * Edits the single text message attached to the logged-in photographer, and creates one if none
 * exists. When no message is passed in, Init asks the service for the photographer matching the
 * requester's login and for their messages. If there is exactly one message it is edited; any
 * other count starts a new one with Id -1. Validate adds or modifies the message through the
 * service. The closing handler asks for confirmation when the text changed and the form was not
 * closed by one of its own buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
	public class FrmMessage : Form
	{
		private NorroVelServiceClient _Service;
		private Demandeur _Demandeur;
		private Translator _Translator;
		private MessagePhotographe _Message;
		private int _PhotId;
		/// <summary>
		/// Set by any text change after Init; together with _CanClose, it decides whether closing
		/// asks the user.
		/// </summary>
		private bool _Presence_Modifications;
		/// <summary>
		/// Set by the buttons just before they call Close, so FrmMessage_FormClosing lets them
		/// through without a question.
		/// </summary>
		private bool _CanClose;

		public FrmMessage(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
			: this(service, demandeur, translator, null)
		{
		}

		public FrmMessage(NorroVelServiceClient service, Demandeur demandeur, Translator translator, MessagePhotographe message)
		{
			InitializeComponent();
			_Service = service;
			_Demandeur = demandeur;
			_Translator = translator;
			_Message = message;
			// The translation pass runs before Init, so the title Init picks for creation or
			// modification is the one that stays.
			_Translator.Translation(this);
			Init();
		}

		private bool SaveMessagePossible()
		{
			return true;
		}

		private void Init()
		{
			if (_Message == null)
			{
				Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
				_PhotId = photographe.Id;
				List<MessagePhotographe> messages = new List<MessagePhotographe>(_Service.GetPhotographerMessages(_Demandeur, _PhotId));
				if (messages != null && messages.Count == 1)
				{
					_Message = messages[0];
				}
				else
				{
					_Message = new MessagePhotographe();
					_Message.Id = -1;
					_Message.Texte = "";
					_Message.PhotographeId = _PhotId;
					_Message.ConsommateurId = -1;
				}
			}
			txtMessage.Text = _Message.Texte.ToString();
			// An Id of zero or less marks a message that is not yet stored on the service.
			if (_Message.Id <= 0)
			{
				this.Text = _Translator.GetTranslation("FrmMessage.Text.Creation");
			}
			else
			{
				this.Text = _Translator.GetTranslation("FrmMessage.Text.Modification");
			}
			// Filling txtMessage above can raise TextChanged and set the flag, so it is cleared
			// here to count only user edits.
			_Presence_Modifications = false;
		}

		private void btnAnnuler_Click(object sender, EventArgs e)
		{
			_CanClose = true;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnValider_Click(object sender, EventArgs e)
		{
			_Message.Texte = txtMessage.Text;
			bool saved = false;
			try
			{
				// A new message gets the photographer id, fetched on demand if it has none. It
				// counts as saved only when AddMessage returns a positive id, which is kept so a
				// second validation modifies instead of adding.
				if (_Message.Id <= 0)
				{
					if (_Message.PhotographeId <= 0)
					{
						Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
						_Message.PhotographeId = photographe.Id;
					}
					int id = _Service.AddMessage(_Demandeur, _Message);
					_Message.Id = id;
					saved = _Message.Id > 0;
				}
				else
				{
					saved = _Service.ModifyMessage(_Demandeur, _Message);
				}
			}
			catch (Exception ex)
			{
				// Any service exception is logged and handled as a failed save.
				if (LOGGER.IsErrorEnabled)
				{
					LOGGER.Error("ERRNO XXXX", ex);
				}
				saved = false;
			}
			// After a failed save the form stays open, and _CanClose stays cleared, so a later
			// close still asks the unsaved-changes question.
			if (!saved)
			{
				MessageBox.Show(_Translator.GetTranslation("FrmMessage.Message.InfoEchecEnregistrementMessage"),
								_Translator.GetTranslation("FrmMessage.Message.TitreEchecEnregistrementMessage"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
				_CanClose = false;
				return;
			}
			_CanClose = true;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void txtMessage_TextChanged(object sender, EventArgs e)
		{
			_Presence_Modifications = true;
			btnValider.Enabled = SaveMessagePossible();
		}

		private void FrmMessage_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Answering No cancels the close and keeps the text; answering Yes lets the form close
			// with DialogResult.Cancel.
			if (!_CanClose && _Presence_Modifications)
			{
				if (MessageBox.Show(_Translator.GetTranslation("FrmMessage.Message.InfoQuestionCreation"),
									_Translator.GetTranslation("FrmMessage.Message.TitreQuestionCreation"),
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Question) == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Forms

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMessage));
			this.btnAnnuler = new System.Windows.Forms.Button();
			this.btnValider = new System.Windows.Forms.Button();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnAnnuler
			// 
			this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAnnuler.BackColor = System.Drawing.Color.Transparent;
			this.btnAnnuler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.btnAnnuler.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnAnnuler.Location = new System.Drawing.Point(225, 284);
			this.btnAnnuler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnAnnuler.Name = "btnAnnuler";
			this.btnAnnuler.Size = new System.Drawing.Size(87, 23);
			this.btnAnnuler.TabIndex = 11;
			this.btnAnnuler.Text = "#Annuler";
			this.btnAnnuler.UseVisualStyleBackColor = false;
			this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
			// 
			// btnValider
			// 
			this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnValider.BackColor = System.Drawing.Color.Transparent;
			this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.btnValider.Location = new System.Drawing.Point(319, 284);
			this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnValider.Name = "btnValider";
			this.btnValider.Size = new System.Drawing.Size(87, 23);
			this.btnValider.TabIndex = 10;
			this.btnValider.Text = "#Valider";
			this.btnValider.UseVisualStyleBackColor = false;
			this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
			// 
			// txtMessage
			// 
			this.txtMessage.Location = new System.Drawing.Point(46, 86);
			this.txtMessage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.txtMessage.MaxLength = 1000;
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(335, 190);
			this.txtMessage.TabIndex = 1;
			this.txtMessage.TextChanged += new System.EventHandler(this.txtMessage_TextChanged);
			// 
			// lblMessage
			// 
			this.lblMessage.AutoSize = true;
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMessage.Location = new System.Drawing.Point(43, 43);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(66, 18);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "#Message";
			// 
			// FrmMessage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(418, 320);
			this.Controls.Add(this.btnAnnuler);
			this.Controls.Add(this.btnValider);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.lblMessage);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.Name = "FrmMessage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "#Saisie d\'un message";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMessage_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The logger is named after the declaring type, FrmMessage.
		/// </summary>
		private static readonly ILog LOGGER = LogManager.GetLogger(
			System.Reflection.MethodBase.GetCurrentMethod().DeclaringType
		);

		private System.Windows.Forms.Button btnAnnuler;
		private System.Windows.Forms.Button btnValider;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Label lblMessage;
	}
}
