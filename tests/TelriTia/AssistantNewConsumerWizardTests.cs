/*
 * Builds the new-consumer wizard's address step with an address located in France and an empty
 * consumer, types a phone number into the field found anywhere in its control tree, and expects
 * the next button to be enabled. The extern alias reaches the TelriTia executable's types.
 */
extern alias TelriTiaExe;
using System;
using TelriTiaExe::TelriTia.AssistantCD;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using Xunit;

namespace Tests.TelriTia
{
    /// <summary>
    /// The CD assistant's new consumer wizard (Windows Forms inside TelriTia): the address step.
    /// </summary>
    public class AssistantNewConsumerWizardTests
    {
        [Fact]
        public void AddressStep_StoredAddressInFrance_NextOnceThePhoneIsTyped()
        {
            Adresse adresse = new Adresse { Identite = "Jean Martin", Rue = "1 rue de la Paix", CodePostal = "75002", Ville = "Paris", Pays = "France" };
            Translator translator = new Translator(AppDomain.CurrentDomain.BaseDirectory, "TelriTia");
            using (UcAssistantNewConsumerWizardStep3 step = new UcAssistantNewConsumerWizardStep3(null, translator, new Consommateur(), adresse))
            {
                step.Controls.Find("txtTelephone", true)[0].Text = "0102030405";
                Assert.True(step.Controls.Find("btnSuivant", true)[0].Enabled);
            }
        }
    }
}
