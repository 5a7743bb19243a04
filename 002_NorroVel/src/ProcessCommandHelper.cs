/*
 * Reads and writes a pipe-separated order descriptor (order number, channel, order count, customer
 * name, local path, and optionally an order type and a complement) that is stored after '=' on a
 * "USR NAM" line of a .MRK marker file. GetMRKInfo finds the marker file, takes that text and
 * hands it to DecodeData, which fills a ProcessCommandInfo. EncodeData builds the same record,
 * with four, five or seven fields, and EncodeDataClient strips the characters that would break it.
 * Hex character references ("&#x..;") are decoded where they appear in the name or the path.
 * ExtractOrderNum and GetPrintedCommandPath derive an order number and a printed-folder name from
 * path text.
 */
using System;
using System.Text;
using System.IO;
using Zenrotix.TelriTia.ServiceClient.Service;


namespace NorroVel
{
    public static class ProcessCommandHelper
    {
        /// <summary>
        /// Returns null when GetMRKInfo finds no marker file or no usable USR NAM text.
        /// </summary>
        public static ProcessCommandInfo GetMRKInfo(string orderPath)
        {
            ProcessCommandInfo pci = new ProcessCommandInfo();
            if (GetMRKInfo(orderPath, pci))
                return pci;
            return null;
        }

        /// <summary>
        /// Leading non-digit characters are dropped before parsing, so "CMD123" becomes "123" and
        /// gives 123. TryParse writes 0 over the -1 when parsing fails, so a name with no digits,
        /// or with anything after the digits such as "CMD123.MRK", yields 0.
        /// </summary>
        public static int ExtractOrderNum(string orderPath)
        {
            string filename = Path.GetFileName(orderPath);
            while (filename != null && filename.Length > 0 && !Char.IsDigit(filename[0]))
                filename = filename.Substring(1);
            int nCmdOrderNum = -1;
            int.TryParse(filename, out nCmdOrderNum);
            return nCmdOrderNum;
        }

        public static bool GetMRKInfo(string orderPath, ProcessCommandInfo pci)
        {
            // Path is set before any check, so it stays on pci even when the method returns false.
            pci.Path = orderPath;
            string[] filenames = null;
            if (File.Exists(orderPath))
            {
                filenames = new string[] { orderPath };
            }
            else if (Directory.Exists(orderPath))
            {
                // The search is recursive, and only the first file returned is read.
                filenames = Directory.GetFiles(orderPath, "*.MRK", SearchOption.AllDirectories);
            }
            if (filenames == null || filenames.Length < 1)
                return false;
            // The marker file is read in the system default (ANSI) code page, the one the order
            // writer uses, so accented customer names decode as the writer stored them.
            StreamReader file = new StreamReader(filenames[0], Encoding.Default);
            string extraData = "";
            while (!file.EndOfStream)
            {
                string line = file.ReadLine();
                // The match ignores case, and each matching line overwrites extraData, so the last
                // one wins. With no '=' on the line, IndexOf gives -1 and Substring(0) keeps the
                // whole line.
                if (line.ToUpper().StartsWith("USR NAM"))
                {
                    extraData = line.Substring(line.IndexOf("=") + 1);
                }
            }
            file.Close();
            file.Dispose();
            // A missing or empty USR NAM value leaves pci with only Path set.
            if (extraData == "")
                return false;
            return DecodeData(extraData, pci);
        }

        /// <summary>
        /// Writes every character as a hex reference with no separators, e.g. "Aé" becomes
        /// "&amp;#x41;&amp;#xE9;".
        /// </summary>
        private static string StringToXML(string input)
        {
            string retour = "";
            if (input != null)
            {
                for (int i = 0; i < input.Length; i++)
                {
                    char c = input[i];
                    int uc = Char.ConvertToUtf32(input, i);
                    string s = @"&#x" + uc.ToString("X") + ";";
                    retour += s;
                }
            }
            return retour;
        }

        /// <summary>
        /// Each "&amp;#x" run up to the next ';' is read as a hex code point, and any other
        /// character is copied as is. For example, "A&amp;#x42;C" gives "ABC". Text between
        /// "&amp;#x" and ';' that is not hex makes Convert.ToInt32 throw.
        /// </summary>
        private static string StringFromXML(string input)
        {
            string retour = "";
            if (input != null)
            {
                while (input.Length > 0)
                {
                    if (input.StartsWith("&#x") && input.IndexOf(";") > 0)
                    {
                        int idx = input.IndexOf(";");
                        string s = input.Substring(3, idx - 3);
                        input = input.Substring(idx + 1);
                        int uc = Convert.ToInt32("0x" + s, 16);
                        string x = Char.ConvertFromUtf32(uc);
                        retour += x;
                    }
                    else
                    {
                        retour += input[0];
                        input = input.Substring(1);
                    }
                }
            }
            return retour;
        }

        public static string EncodeDataClient(string nomClient)
        {
            if (string.IsNullOrEmpty(nomClient))
                return "";
            // Quotes, pipes, line breaks and tabs become spaces, and "&#" and commas are removed,
            // so the name cannot add fields or switch DecodeData to space splitting. Only the ends
            // are trimmed, so "Dupont | Marie" keeps three inner spaces.
            return nomClient.Replace('\"', ' ').Replace('|', ' ').Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ').Replace("&#", "").Replace(",", "").Trim();
        }

        public static string EncodeData(int numeroCommande, int numeroChannel, int countOrders, string nomClient, string localePath)
        {
            // Only an empty string drops the fifth field. A null path still gives five fields with
            // an empty last one. Example: (42, 3, 2, "Dupont", "") gives "42|3|2|Dupont".
            if (localePath == "")
                return string.Format("{0}|{1}|{2}|{3}", numeroCommande, numeroChannel, countOrders, EncodeDataClient(nomClient));
            return string.Format("{0}|{1}|{2}|{3}|{4}", numeroCommande, numeroChannel, countOrders, EncodeDataClient(nomClient), localePath);
        }

        public static string EncodeData(int numeroCommande, int numeroChannel, int countOrders, string nomClient, string localePath, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande, string complementType)
        {
            // With Inconnu, the four- or five-field record is produced, and DecodeData then falls
            // back to its Inconnu default.
            if (typeCommande == Commande.TypeCommande.Inconnu)
            {
                return EncodeData(numeroCommande, numeroChannel, countOrders, nomClient, localePath);    // PAS DE CHANGEMENT Format Original
            }
            // The type is written by enum name so that Enum.Parse in DecodeData can read it back.
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}", numeroCommande, numeroChannel, countOrders, EncodeDataClient(nomClient), localePath, Enum.GetName(typeof(Commande.TypeCommande), typeCommande), complementType);

        }

        public static string EncodeData(ProcessCommandInfo pci)
        {
            return EncodeData(pci.NumeroCommande, pci.NumeroChannel, pci.CountOrders, pci.NomClient, pci.LocalePath, pci.TypeCommande, pci.ComplementType);
        }

        /// <summary>
        /// Returns true for any non-empty text, even if it has fewer than four fields, in which
        /// case pci gets the -1 and empty defaults. Number fields that are not numeric become 0
        /// through TryParse.
        /// </summary>
        private static bool DecodeData(string extraData, ProcessCommandInfo pci)
        {
            int numeroCommande = -1;
            int numeroChannel = -1;
            int countOrders = -1;
            string nomClient = "";
            string localePath = "";
            Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande = Commande.TypeCommande.Inconnu;
            string complementType = "";

            if (extraData != null && extraData != "")
            {
                // Only one leading space and one surrounding pair of quotes are removed.
                if (extraData.StartsWith(" "))
                    extraData = extraData.Substring(1);
                if (extraData.StartsWith("\""))
                    extraData = extraData.Substring(1);
                if (extraData.EndsWith("\""))
                    extraData = extraData.Substring(0, extraData.Length - 1);

                string[] items = null;
                // Text that contains "&#" is split on spaces instead of pipes, so its fields must
                // be space-separated and not contain spaces themselves.
                if (extraData.Contains("&#"))
                    items = extraData.Split(' ');
                else
                    items = extraData.Split('|');

                if (items.Length == 4)
                {
                    int.TryParse(items[0], out numeroCommande);
                    int.TryParse(items[1], out numeroChannel);
                    int.TryParse(items[2], out countOrders);
                    nomClient = items[3];
                }
                else if (items.Length >= 5)
                {
                    int.TryParse(items[0], out numeroCommande);
                    int.TryParse(items[1], out numeroChannel);
                    int.TryParse(items[2], out countOrders);
                    nomClient = items[3];
                    localePath = items[4];
                    if (items.Length >= 6)
                        typeCommande = (Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande)Enum.Parse(typeof(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande), items[5]);
                    if (items.Length > 6)
                    {
                        complementType = items[6];
                    }
                }
                // Only the name and the path are decoded. The complement is kept as read.
                if (!string.IsNullOrEmpty(nomClient) && nomClient.Contains("&#"))
                    nomClient = StringFromXML(nomClient);
                if (!string.IsNullOrEmpty(localePath) && localePath.Contains("&#"))
                    localePath = StringFromXML(localePath);
                pci.NumeroCommande = numeroCommande;
                pci.NumeroChannel = numeroChannel;
                pci.CountOrders = countOrders;
                pci.NomClient = nomClient;
                pci.LocalePath = localePath;
                pci.TypeCommande = typeCommande;
                pci.ComplementType = complementType;
                return true;
            }
            return false;
        }

        public static string GetPrintedCommandPath(string nomClient, string repertoireLocal, int numeroCommande)
        {
            // Example results for order 42: an empty folder gives "0000000042", and "DUPONT" gives
            // "DUPONT  _0000000042", padded to 8 characters.
            if (string.IsNullOrEmpty(repertoireLocal))
                return numeroCommande.ToString("0000000000");

            if (repertoireLocal.Length <= 8)   // Compatibility with former versions
                return repertoireLocal.PadRight(8, ' ') + "_" + numeroCommande.ToString("0000000000");    // ici nom du client ne doit pas dépasser 8 caractères

            // The position of the first dash selects the form. At index 5 the folder name is
            // returned unchanged. At index 8, "ABCDEFGH-Dupont-x" gives
            // "ABCDEFGH-Dupont_0000000042". Any other position gives the bare number.
            int pos = repertoireLocal.IndexOf('-');
            if (pos == 5)   // Directory Name already exists
                return repertoireLocal;

            if (pos == 8)   // Name with dups -> may have Client Name
            {
                // When there is no second dash, the whole folder name is used.
                int pos2 = repertoireLocal.IndexOf('-', pos + 1);
                if (pos2 < 0)
                    pos2 = repertoireLocal.Length;
                return repertoireLocal.Substring(0, pos2) + "_" + numeroCommande.ToString("0000000000");
            }
            return numeroCommande.ToString("0000000000");
        }
    }
}
