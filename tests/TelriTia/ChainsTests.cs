extern alias TelriTiaExe;
using TelriTiaExe::TelriTia;
using Zenrotix.TelriTia.ServiceClient.Service;
using Xunit;
using Target = TelriTiaExe::TelriTia.ParamHelper.ApplicationTarget;
using Type = Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande;

namespace Tests.TelriTia
{
    /// <summary>
    /// The names the order chains join on: a controller acts only when the home page's order type
    /// equals its own, and the desktop chains end on the recap through the mode names they test.
    /// </summary>
    public class ChainsTests
    {
        [Theory]
        [InlineData(Type.ALBUM, Type.ALBUM, Type.Album)]                          // photobook
        [InlineData(Type.PHOTO, Type.TIRAGE, Type.Tirage)]                        // prints, desktop home
        [InlineData(Type.TIRAGE, Type.TIRAGE, Type.Tirage)]                       // prints, kiosk home
        [InlineData(Type.TEMPLATE, Type.ALBUM_TEMPLATE_CLASSIQUE, Type.Template)] // templates
        public void HomeOrderType_ReachesItsControllerAndTheOrderCreation(Type home, Type controleur, Type envoi)
        {
            Assert.Equal(controleur, home);
            Assert.Equal(envoi, home);
        }

        [Theory]
        [InlineData(Target.EXPRESS)]      // prints: cropping goes on to the recap
        [InlineData(Target.MINIATURISTE)] // templates: composition goes on to the recap
        [InlineData(Target.CONSOMMATEUR)] // recap: the customer's reference and comment
        [InlineData(Target.PHOTO)]        // picture folders of the PC
        public void DesktopMode_TakesTheDesktopBranches(Target nom)
        {
            Assert.Equal(Target.STANDARD, nom);
        }

        [Fact]
        public void WebMode_IsNeitherDesktopNorKiosk()
        {
            Assert.NotEqual(Target.STANDARD, Target.WEB);
            Assert.NotEqual(Target.BORNE, Target.WEB);
        }
    }
}
