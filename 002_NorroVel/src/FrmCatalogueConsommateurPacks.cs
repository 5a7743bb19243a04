/*
 * Shows the pack ledger of one consumer as a grid of its pack entries followed by a bold balance
 * row, and lets the user add a credit or debit entry or delete an entry through the service. The
 * constructor translates the form, loads the row icons and calls RafraichirLstPacks, which reloads
 * the consumer, then its pack list, then rebuilds the grid. A successful add, any confirmed delete
 * and F5 all go through that same refresh. _IdPackModifie carries the id of the row to select
 * across one rebuild and is cleared afterwards. Mouse events swap the delete icon between its
 * normal and pressed images.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using NorroVel.Properties;

namespace NorroVel
{
	public partial class FrmCatalogueConsommateurPacks : Form
	{
		
		private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof (FrmCatalogueConsommateurPacks));

		#region propriétés

		/// <summary>
		/// Kept apart from _Consommateur so ChargerConsommateur can fetch the consumer again by id
		/// on each refresh.
		/// </summary>
		private int _ConsommateurId = -1;

		private NorroVelServiceClient _Service;
		private Demandeur _Demandeur;
		private Translator _Translator;
		private Consommateur _Consommateur;
		private List<Pack> _LstPacks;

		private Image _ImgModifier;
		private Image _ImgSupprimer;

		private Image _ImgModifierDown;
		private Image _ImgSupprimerDown;
		/// <summary>
		/// Id of the pack row to select after the next RemplirGrillePacks; -1 means none, in which
		/// case the balance row is selected. It is reset to -1 at the end of every rebuild.
		/// </summary>
		private int _IdPackModifie = -1;

		#endregion

		#region initialisations

		public FrmCatalogueConsommateurPacks(NorroVelServiceClient service, Demandeur demandeur, Translator translator, Consommateur consommateur)
		{
			InitializeComponent();

			_Service = service;
			_Demandeur = demandeur;
			_Translator = translator;
			_Consommateur = consommateur;
			_ConsommateurId = consommateur.Id;

			_Translator.Translation(this);
			InitRessourcesImages();
			RafraichirLstPacks();
		}

		private void InitRessourcesImages()
		{
			string key = "";
			// The translator first yields a resource key and GetDataImage turns that key into the
			// image, so each icon needs both calls.
			key = _Translator.GetTranslation("FrmCatalogueConsommateurPacks.dgvPacks.IconEditCode");
			_ImgModifier = _Translator.GetDataImage(key);
			key = _Translator.GetTranslation("FrmCatalogueConsommateurPacks.dgvPacks.IconEditCodeDown");
			_ImgModifierDown = _Translator.GetDataImage(key);
			key = _Translator.GetTranslation("FrmCatalogueConsommateurPacks.dgvPacks.IconDeleteCode");
			_ImgSupprimer = _Translator.GetDataImage(key);
			key = _Translator.GetTranslation("FrmCatalogueConsommateurPacks.dgvPacks.IconDeleteCodeDown");
			_ImgSupprimerDown = _Translator.GetDataImage(key);
		}

		#endregion

		#region actions

		private void RafraichirLstPacks()
		{
			using (new WaitCursor(this))
			{
				// The consumer is reloaded before the grid is filled so the balance row shows the
				// SoldePacks value fetched in this refresh.
				ChargerConsommateur();
				ChargerListePacks();
				RemplirGrillePacks();
			}
		}

		private void ChargerListePacks()
		{
			try
			{
				_LstPacks = new List<Pack>(_Service.GetPacks(_Demandeur, _Consommateur.Id));
			}
			catch (Exception exc)
			{
				// On failure the list is emptied rather than left stale, so the grid still
				// rebuilds and shows only the balance row.
				_LstPacks = new List<Pack>();
				if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8100", exc); }
				MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.InfoEchecChargementPacks"), _Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.TitreEchecChargementPacks"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ChargerConsommateur()
		{
			try
			{
				// A null result or an exception keeps the previous _Consommateur, so the balance
				// shown may then be the old one.
				Consommateur consommateur = _Service.GetConsumer(_Demandeur, _ConsommateurId);
				if (consommateur != null)
				{
					_Consommateur = consommateur;
				}
			}
			catch (Exception exc)
			{
				if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8101", exc); }
			}
		}

		private void RemplirGrillePacks()
		{
			dgvPacks.Rows.Clear();
			DataGridViewRow iam;
			DataGridViewRow iamWithFocus = null;
			foreach (Pack pack in _LstPacks)
			{
				iam = new DataGridViewRow();
				iam.CreateCells(dgvPacks);
				// Cell 0 is colModifier; a Pack in its Tag marks a real entry, while the balance
				// row leaves it null, which the click, mouse and sort handlers rely on to tell the
				// two apart.
				iam.Cells[0].Tag = pack;
				iam.Cells[colModifier.Index].Value = _ImgModifier;
				iam.Cells[colDate.Index].Value = pack.Date.ToShortDateString();
				iam.Cells[colPacks.Index].Value = pack.Packs;
				iam.Cells[colSupprimer.Index].Value = _ImgSupprimer;
				if (_IdPackModifie == pack.Id) { iamWithFocus = iam; }
				dgvPacks.Rows.Add(iam);
			}

			// The balance row is added last and has no Tag; it is selected when no row matched
			// _IdPackModifie.
			iam = new DataGridViewRow();
			iam.CreateCells(dgvPacks);
			iam.Cells[colDate.Index].Value = _Translator.GetTranslation("FrmCatalogueConsommateurPacks.SoldePacks");
			iam.Cells[colDate.Index].Style.Font = new Font(dgvPacks.DefaultCellStyle.Font, FontStyle.Bold);
			iam.Cells[colPacks.Index].Value = _Consommateur.SoldePacks.ToString("0");
			iam.Cells[colPacks.Index].Style.Font = new Font(dgvPacks.DefaultCellStyle.Font, FontStyle.Bold);
			if (iamWithFocus == null) { iamWithFocus = iam; }
			dgvPacks.Rows.Add(iam);

			// Rows are added in list order, so the previous sort column and direction are applied
			// again after the rebuild.
			if (dgvPacks.SortedColumn != null)
			{
				dgvPacks.Sort(dgvPacks.SortedColumn, dgvPacks.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
			}

			if (iamWithFocus != null)
			{
				iamWithFocus.Selected = true;
				// Scrolls only when the selected row lies below the visible area, then centres it:
				// with index 30, first displayed row 0 and 12 rows shown, 30 >= 12, so the first
				// displayed row becomes 30 - 6 = 24.
				if (iamWithFocus.Index >= (dgvPacks.FirstDisplayedScrollingRowIndex + dgvPacks.DisplayedRowCount(false)))
				{
					dgvPacks.FirstDisplayedScrollingRowIndex = Math.Max(0, iamWithFocus.Index - (dgvPacks.DisplayedRowCount(false) / 2));
				}
			}
			_IdPackModifie = -1;
		}
		#endregion

		#region événements

		private void btnValider_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void dgvPacks_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			bool refresh = false;
			if (e.RowIndex < 0) { return; }
			// Only the delete column of a row holding a Pack acts; clicks on the balance row or
			// other columns do nothing.
			if ((e.ColumnIndex == colSupprimer.Index) && dgvPacks[0, e.RowIndex].Tag != null && dgvPacks[0, e.RowIndex].Tag is Pack)
			{
				Pack pack = (Pack)dgvPacks[0, e.RowIndex].Tag;
				DialogResult dr = MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.InfoConfirmationSuppressionPack"), _Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.TitreConfirmationSuppressionPack"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dr == DialogResult.Yes)
				{
					bool deleted = false;
					try
					{
						deleted = _Service.DeletePack(_Demandeur, pack.Id);
						// Picks the row to select after the refresh: the next row, or the previous
						// one when the deleted row is last; if that neighbour has no Pack, nothing
						// is stored and the balance row is selected.
						if (dgvPacks.Rows.Count > 1)
						{
							Pack packToSelect = dgvPacks[0, e.RowIndex + (e.RowIndex < dgvPacks.RowCount - 1 ? 1 : -1)].Tag as Pack;
							if (packToSelect != null) { _IdPackModifie = packToSelect.Id; }
						}
					}
					catch (Exception exc)
					{
						if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8102", exc); }
					}
					if (!deleted)
					{
						MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.InfoEchecSuppressionPack"), _Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.TitreEchecSuppressionPack"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					// The grid is refreshed even when deletion failed, so it reflects what the
					// service now holds.
					refresh = true;
				}
			}
			if (refresh) { RafraichirLstPacks(); }
		}


		private void dgvPacks_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if ((e.RowIndex >= 0) && (e.ColumnIndex != colSupprimer.Index) && (e.ColumnIndex != colModifier.Index))
			{
				DataGridViewCellEventArgs arg = new DataGridViewCellEventArgs(colModifier.Index, e.RowIndex);
				dgvPacks_CellClick(null, arg);
			}
		}

		private void dgvPacks_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
		{
			if (RowIndex < 0) { return; }
			// Only delete cells of pack rows change image; the balance row keeps its empty cell.
			if ((dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is Pack) && (ColumnIndex == colSupprimer.Index) && (dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is Pack))
			{
				dgv[colSupprimer.Index, RowIndex].Value = stateDown ? _ImgSupprimerDown : _ImgSupprimer;
			}
		}

		private void dgvPacks_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			dgvPacks_CellMouseEvent(dgvPacks, true, e.RowIndex, e.ColumnIndex);
		}

		private void dgvPacks_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			dgvPacks_CellMouseEvent(dgvPacks, false, e.RowIndex, e.ColumnIndex);
		}

		private void dgvPacks_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			if ((e.RowIndex >= 0))
			{
				if (e.ColumnIndex == colModifier.Index || e.ColumnIndex == colSupprimer.Index) { dgvPacks.Cursor = Cursors.Hand; }
			}
			dgvPacks_CellMouseEvent(dgvPacks, true, e.RowIndex, e.ColumnIndex);
		}

		private void dgvPacks_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			// Puts back the form's own cursor after the hand cursor set on entering an icon cell.
			dgvPacks.Cursor = Cursor;
			dgvPacks_CellMouseEvent(dgvPacks, false, e.RowIndex, e.ColumnIndex);
		}

		private void dgvPacks_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			// Multiplying by the direction keeps the untagged balance row after every pack row
			// whichever way the grid sorts, since the grid reverses results for descending order.
			int order = dgvPacks.SortOrder == SortOrder.Ascending ? 1 : -1;
			if (dgvPacks[0, e.RowIndex1].Tag == null) { e.SortResult = order; e.Handled = true; return; }
			if (dgvPacks[0, e.RowIndex2].Tag == null) { e.SortResult = -order; e.Handled = true; return; }

			Pack packTag1 = (Pack)dgvPacks[0, e.RowIndex1].Tag;
			Pack packTag2 = (Pack)dgvPacks[0, e.RowIndex2].Tag;

			// Ties on the chosen column are broken by the other one, so equal dates order by pack
			// count and equal counts by date.
			if (e.Column == colDate)
			{
				e.SortResult = packTag1.Date.CompareTo(packTag2.Date);
				if (e.SortResult == 0) { e.SortResult = packTag1.Packs.CompareTo(packTag2.Packs); }
			}
			if (e.Column == colPacks)
			{
				e.SortResult = packTag1.Packs.CompareTo(packTag2.Packs);
				if (e.SortResult == 0) { e.SortResult = packTag1.Date.CompareTo(packTag2.Date); }
			}
			e.Handled = true;
		}

		private void FrmCatalogueAssistantsCode_KeyPress(object sender, KeyPressEventArgs e)
		{}

		private void FrmCatalogueAssistantsCode_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5) { RafraichirLstPacks(); }
		}

		#endregion

		private void txtPacks_TextChanged(object sender, EventArgs e)
		{
			if (numPacks.Value > 0) btnAjouter.Enabled = true;
		}

		private void btnAjouter_Click(object sender, EventArgs e)
		{
			// A debit is sent as a negative count: 5 with Débit checked goes to AddPack as -5.
			int packs = (int)numPacks.Value;
			if (rdoDebit.Checked) packs = -packs;
			int idPack = -1;
			try
			{
				// idPack stays -1 if the call throws, and any negative id is handled as a failed
				// creation below.
				idPack = _Service.AddPack(_Demandeur, _Consommateur.Id, packs);
			}
			catch (Exception exc)
			{
				if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8103", exc); }
			}
			// The input is reset whatever the outcome, and the button stays disabled until a
			// positive count is entered again.
			numPacks.Value = 0;
			btnAjouter.Enabled = false;

			if (idPack < 0)
			{
				MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.InfoEchecCreationPack"), _Translator.GetTranslation("FrmCatalogueConsommateurPacks.Message.TitreEchecCreationPack"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				RafraichirLstPacks();
			}
		}

		private void numPacks_ValueChanged(object sender, EventArgs e)
		{
			// Also wired to Validated, so the button is enabled only while the count is above
			// zero.
			btnAjouter.Enabled = numPacks.Value > 0;
		}

		private void FrmCatalogueConsommateurPacks_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!e.Cancel)
			{
				// Runs only when no handler has cancelled the close, returning the window to its
				// normal state.
				WindowState = FormWindowState.Normal;
			}
		}

		private void numPacks_KeyUp(object sender, KeyEventArgs e)
		{
			// Re-checks on each key release so the button follows typed input as well as the arrow
			// buttons.
			btnAjouter.Enabled = numPacks.Value > 0;
		}
	}
}
