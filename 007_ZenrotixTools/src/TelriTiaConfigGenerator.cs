/*
 * Writes a complete .NET application configuration file for a web service client. It declares a
 * settings section, a basic HTTP binding and a client endpoint pointing at the given URL, then an
 * application settings block with login, encoded password and resource path. When borne is true, a
 * further block of fixed defaults is added. The file is built line by line as literal XML,
 * replacing any existing file, and CreateConfigFile reports success as a boolean, logging the
 * exception instead of throwing. StringToXML turns the password into character references before
 * it is written.
 */
using System;
using System.Text;

namespace Zenrotix.Tools
{
    public class TelriTiaConfigGenerator
    {
        /// <summary>
        /// Used only to log write failures.
        /// </summary>
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(TelriTiaConfigGenerator));



        /// <summary>
        /// Short form for a configuration without the borne block: borne is false and galleryCoeff
        /// is empty, so the extra block is not written.
        /// </summary>
        public static bool CreateConfigFile(string pathConfigFileDestination, string webServiceUrl, string login, string password, string ressourcesPath)
        {
            return CreateConfigFile(pathConfigFileDestination, webServiceUrl, login, password, false, ressourcesPath, "");
        }

        public static bool CreateConfigFile(
			string pathConfigFileDestination, 
			string webServiceUrl, 
			string login, 
			string password, 
			bool borne,
			string ressourcesPath,
			string galleryCoeff)
        {
			string sSecurityMode = webServiceUrl.ToLower().Contains("https:") ? "Transport" : "None";

            try
            {
                // Append false truncates or creates the file, and Encoding.UTF8 writes a byte
                // order mark that agrees with the declaration on the first line. Failures opening
                // the file, such as a missing folder, end in the catch and return false.
                using (System.IO.StreamWriter fichier = new System.IO.StreamWriter(pathConfigFileDestination, false, Encoding.UTF8))
                {
                fichier.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                fichier.WriteLine("<configuration>");
				fichier.WriteLine("    <configSections>");
				// The section group and section must be declared so the runtime accepts the
				// applicationSettings element. The section name must equal the settings element
				// written further down.
				fichier.WriteLine("        <sectionGroup name=\"applicationSettings\" type=\"System.Configuration.ApplicationSettingsGroup, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				fichier.WriteLine("            <section name=\"TelriTia.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" requirePermission=\"false\" />");
				fichier.WriteLine("        </sectionGroup>");
				fichier.WriteLine("    </configSections>");
				
                fichier.WriteLine("    <system.serviceModel>");
				fichier.WriteLine("        <bindings>");
				fichier.WriteLine("            <basicHttpBinding>");
				// The endpoint's bindingConfiguration refers to this binding name. With
				// transferMode Buffered, WCF requires maxBufferSize to equal
				// maxReceivedMessageSize, here both 10485760 bytes, so change them together.
				fichier.WriteLine("                <binding name=\"ZenrotixEndPoints\" closeTimeout=\"00:01:00\" openTimeout=\"00:01:00\" receiveTimeout=\"00:10:00\" sendTimeout=\"00:05:00\" allowCookies=\"false\" bypassProxyOnLocal=\"false\" hostNameComparisonMode=\"StrongWildcard\" maxBufferSize=\"10485760\" maxBufferPoolSize=\"524288\" maxReceivedMessageSize=\"10485760\" messageEncoding=\"Text\" textEncoding=\"utf-8\" transferMode=\"Buffered\" useDefaultWebProxy=\"true\">");
				fichier.WriteLine("                    <readerQuotas maxDepth=\"32\" maxStringContentLength=\"1310720\" maxArrayLength=\"1638400\" maxBytesPerRead=\"1638400\" maxNameTableCharCount=\"1638400\"/>");
				// The transport element below sets every credential type to None, so Transport
				// mode asks for no client credential.
				fichier.WriteLine("                    <security mode=\"" + sSecurityMode + "\">");
				fichier.WriteLine("                        <transport clientCredentialType=\"None\" proxyCredentialType=\"None\" realm=\"\"/>");
				fichier.WriteLine("                    </security>");
				fichier.WriteLine("                </binding>");
				fichier.WriteLine("            </basicHttpBinding>");
				fichier.WriteLine("        </bindings>");
				fichier.WriteLine("        <client>");
				fichier.WriteLine("            <endpoint address=\"" + webServiceUrl + "\" binding=\"basicHttpBinding\" bindingConfiguration=\"ZenrotixEndPoints\" contract=\"Service.IHPTLabService\" name=\"ZenrotixEndPoints\"/>");
				fichier.WriteLine("        </client>");
				fichier.WriteLine("    </system.serviceModel>");
				fichier.WriteLine("    <applicationSettings>");
				fichier.WriteLine("        <TelriTia.Properties.Settings>");
                // Le login et le password sont obligatoire
				fichier.WriteLine("            <setting name=\"LOGIN\" serializeAs=\"String\">");
				// Login, resource path and galleryCoeff are written as given, so they must contain
				// no XML special characters such as < or &. Only the password goes through
				// StringToXML.
				fichier.WriteLine("                <value>" + login + "</value>");
				fichier.WriteLine("            </setting>");
				fichier.WriteLine("            <setting name=\"PASSWORD\" serializeAs=\"String\">");
				// Every password character becomes a hexadecimal character reference, which an XML
				// reader turns back into the original text. A null password gives an empty value.
				fichier.WriteLine("                <value>" + StringToXML(password) + "</value>");
				fichier.WriteLine("            </setting>");
				fichier.WriteLine("            <setting name=\"CREATE_NEW_ACCOUNT\" serializeAs=\"String\">");
				fichier.WriteLine("                <value>False</value>");
				fichier.WriteLine("            </setting>");
				fichier.WriteLine("            <setting name=\"MODE_BORNE\" serializeAs=\"String\">");
				// Written as True or False so the settings reader can parse it as a boolean. The
				// same flag controls the block below.
				fichier.WriteLine("                <value>" + (borne ? "True" : "False") + "</value>");
				fichier.WriteLine("            </setting>");
				fichier.WriteLine("            <setting name=\"RESOURCE_PATH\" serializeAs=\"String\">");
				fichier.WriteLine("                <value>" + ressourcesPath + "</value>");
				fichier.WriteLine("            </setting>");
				fichier.WriteLine("            <setting name=\"IMAGE_RAW_EXTENSION_LIST\" serializeAs=\"String\">");
				fichier.WriteLine("                <value>nef dng arw mrw cr2 crw srf dcr kdc x3f pef raf orf</value>");
				fichier.WriteLine("            </setting>");
				fichier.WriteLine("            <setting name=\"IMAGE_EXTENSION_LIST\" serializeAs=\"String\">");
				fichier.WriteLine("                <value></value>");
				fichier.WriteLine("            </setting>");

				// Paramètres spécifiques à la borne
				if (borne)
				{
					// Written only when borne is true. galleryCoeff is the only value in this
					// block supplied by the caller; the rest are fixed defaults.
					fichier.WriteLine("            <setting name=\"BORNE_SHOW_CURSOR\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>True</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"GALLERY_COEFF\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>" + galleryCoeff + "</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"PRINTER_WIDTH_MM\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>60</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"BACKUP_AUTO_DELAY_S\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>15</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"LIMIT_HIGH_STORAGE_BYTES\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>94371840</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"DELAY_INSERT_MEDIA_S\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>150</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"BLUETOOTH_ON\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>True</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"BLUETOOTH_TRANSFER_DIRECTORY\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>C:\\bluetooth\\</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"BLUETOOTH_NAME\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>Kiosk1</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"BLUETOOTH_PASSKEY\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>1234</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"IPHONE_ON\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>True</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"PRINTER_BORNE_COPY_NUMBER\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>2</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"FACEBOOK_IMPORT\" serializeAs=\"String\">");
					fichier.WriteLine("                <value></value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"LIGHTNESS_DEFAULT\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>50</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"FTP_TIMEOUT\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>600</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"SHOW_SCREEN_NAME_REF\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>True</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"SHOW_SCREEN_TEL\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>True</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"BORNE_OFFLINE_FOLDER\" serializeAs=\"String\">");
					fichier.WriteLine("                <value></value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"CDBURN_CLOSEMEDIA\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>True</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"CDBURN_VERIFLEVEL\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>None</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"DELAY_EJECT_MEDIA_S\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>5</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"DELAY_EJECT_MEDIA_SOUND_S\" serializeAs=\"String\">");
					fichier.WriteLine("                <value>6</value>");
					fichier.WriteLine("            </setting>");
					fichier.WriteLine("            <setting name=\"PATH_EJECT_MEDIA_SOUND\" serializeAs=\"String\">");
					fichier.WriteLine("                <value></value>");
					fichier.WriteLine("            </setting>");
				}

				fichier.WriteLine("        </TelriTia.Properties.Settings>");
				fichier.WriteLine("    </applicationSettings>");
				
                // Declares the runtime version the configured application starts on.
                fichier.WriteLine("    <startup>");
				fichier.WriteLine("        <supportedRuntime version=\"v2.0.50727\"/>");
				fichier.WriteLine("    </startup>");
                fichier.WriteLine("</configuration>");

                // The using block disposes the writer again after this Close, which does nothing
                // further.
                fichier.Close();
                }
            }
            catch (Exception exception)
            {
                // The writer has already truncated the file, so a failure part way leaves an
                // incomplete file behind while the method returns false.
                if(LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO 6037B", exception);
                return false;
            }

            // True only when every line was written and the writer closed.
            return true;
        }

        /// <summary>
        /// Remplace les signes XML sous la forme &#xCODE ASCII; -> Permet d'éviter les problèmes de compatibilité d'encoding
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string StringToXML(string input)
        {
            // Starts empty, so null input yields an empty string instead of an exception.
            string result = "";

            if (input != null)
            {
                for (int index = 0; index < input.Length; index++)
                {
                    char currenChar = input[index];
                    // Each index yields "&#x", the uppercase hex code and ";". Example: "ab1"
                    // becomes "&#x61;&#x62;&#x31;", six output characters per input character
                    // here.
                    int currenCharAsInt = char.ConvertToUtf32(input, index);

                    string asciiString = "&#x" + currenCharAsInt.ToString("X") + ";";

                    result += asciiString;
                }
            }

            return result;
        }
    }
}
