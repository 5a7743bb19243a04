/*
 * Keeps one BorneRow per kiosk reported by the server parc, matching kiosks on both IP and name.
 * Update does a mark-and-sweep: every row is marked unused, then each incoming Consommateur either
 * re-marks its existing row or adds a new one, and rows left unmarked are removed and disposed.
 * Dispose disposes every row and then empties the list.
 */
using System;
using System.Collections.Generic;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel.BorneManager
{
    public class BorneList : List<BorneRow>, IDisposable
    {
        public BorneList()
        {
        }

        public BorneList(Consommateur[] arrCons)
        {
            Update(arrCons);
        }

        ~BorneList()
        {
            try
            {
                Dispose();
            }
            catch { }
        }

        public void Dispose()
        {
            foreach (BorneRow row in this)
                row.Dispose();
            Clear();
        }

        /// <summary>
        /// Update list from serveur parc
        /// </summary>
        public void Update(Consommateur[] arrCons)
        {
            //reset Used flag
            unusedSet();

            //add and update the borne from parc
            BorneRow row;
            foreach (Consommateur cons in arrCons)
            {
                // A kiosk whose name changes while its IP stays the same does not match, so it
                // gets a fresh row and the old row is swept.
                row = Find(cons);
                if (row != null)
                {
                    //la row existe déjà, on met juste à jour
                    row.Used = true;
                }
                else
                {
                    //créé la row
                    row = new BorneRow(cons);
                    Add(row);
                }
            }

            //remove les cons qui ne sont plus Used
            unusedDel();
        }

        public BorneRow Find(Consommateur cons)
        {
            return Find(c => c.Ip == cons.BorneIP && c.BorneNom == cons.Nom);
        }

        private void unusedSet()
        {
            foreach (BorneRow cons in this)
                cons.Used = false;
        }

        private void unusedDel()
        {
            // Unused rows are gathered first because removing from a List while enumerating it
            // throws InvalidOperationException.
            List<BorneRow> lst = new List<BorneRow>();

            foreach (BorneRow cons in this)
                if (!cons.Used)
                    lst.Add(cons);

            foreach (BorneRow cons in lst)
            {
                Remove(cons);
                cons.Dispose();
            }
        }
    }
}
