/*
 * Looks up translations through the base Translator, treats empty entries as missing, and falls
 * back to a caller's default, then formats results with String.Format. When the format string
 * holds a currency specifier, the thread's culture is swapped for a copy that uses the symbol and
 * placement from App.ENVIRONNEMENT.Photographe.PhotMonnaie, and restored afterwards. The fields
 * below carry that state from the set step to the unset step, so the two run paired around one
 * format call.
 */
using System;
using Zenrotix.Tools;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenrotix.TelriTia.ServiceClient;

namespace TelriTia
{
    public class TelriTiaTranslator: Translator
    {
        public TelriTiaTranslator(string ressourcesDirectory): base(ressourcesDirectory, "TelriTia") { }

        public override string GetTranslationDflt(string name, string devDflt) {
            String val = GetTranslation( name );
            if (val != null)
                return val;

            return devDflt;
        }

        public override string GetTranslationDflt(string name, string devDflt, object[] args){
            // Null args skips formatting, so braces in the stored text stay literal.
            String val = args == null ? GetTranslation( name ) : GetTranslation( name, args );
            if (val != null)
                return val;

            if ( args == null )
                return devDflt;

            return Format( devDflt, args );
        }

        public override string GetTranslation(string name){
            String val = base.GetTranslation( name );
            // Empty entries count as missing, so callers fall back to their default.
            if (String.IsNullOrEmpty( val ))
                return null;

            return val;
        }

        public override string GetTranslation( string name, object[] args ){
            String val = base.GetTranslation( name );
            if (String.IsNullOrEmpty( val ))
                return null;

            return Format( val, args );
        }

        public string Format( string value, object arg0 ) {
            return Format( value, new object[] {arg0});
        }

        public string Format( string value, object arg0, object arg1 ) {
            return Format( value, new object[] {arg0, arg1} );
        }

        public string Format ( string value, object arg0, object arg1, object arg2 ) {
            return Format( value, new object[] { arg0, arg1, arg2 } );
        }

        public string Format( string value, object[] args ) {
            if (!hasCurrencyParams( value ))
                return String.Format( value, args );
            currencyParamsCtxSet();
            try {
                return String.Format( value, args );
            }
            finally {
                // Runs even if String.Format throws, so the custom culture never stays on the
                // thread.
                currencyParamsCtxUnset();
            }
        }

        private Zenrotix.TelriTia.ServiceClient.Service.Monnaie currency;
        private CultureInfo cultureCusto;
        private CultureInfo cultureOld; /* only used when currency is asserted */

        private bool hasCurrencyParams( String val ) {
            // Lowercasing lets "{0:C}" and "{0:C2}" match; "{0:N2}" does not.
            return Regex.IsMatch( val.ToLower(), @":c\d*\}" );
        }

        private void currencyParamsCtxSet() {
            currency = null;
            if (App.ENVIRONNEMENT.Photographe == null) {
                cultureCusto = null;
                return;
            }                
            currency = App.ENVIRONNEMENT.Photographe.PhotMonnaie;
            if (currency == null) {
                cultureCusto = null;
                return;
            }
            // A "?" symbol is treated as no currency and leaves the culture unchanged.
            if (currency.Symbole == "?") {
                cultureCusto = null;
                currency = null;
                return;
            }
            cultureOld = Thread.CurrentThread.CurrentCulture;
            // The clone is made once and reused until an early return clears it.
            CultureInfo cult = cultureCusto ?? (cultureCusto = (CultureInfo)cultureOld.Clone());

            // Pattern 2 places the symbol before the amount, 3 after it, each with a space.
            cult.NumberFormat.CurrencyPositivePattern = currency.SymboleAgauche ? 2 : 3;
            cult.NumberFormat.CurrencySymbol = currency.Symbole;

            Thread.CurrentThread.CurrentCulture = cult;
        }

        private void currencyParamsCtxUnset() {
            // Null currency means the culture was never swapped, so nothing is restored.
            if (currency == null) return;
            currency = null;
            Thread.CurrentThread.CurrentCulture = cultureOld;
            cultureOld = null;
        }

    }
}
