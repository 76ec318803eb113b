using System.Linq;
using Android.Runtime;
using Syravo.Chat;
using Syravo.Messaging;
using Syravo.Support.Guide;
using Xunit;

namespace LorneRo.Tests.Bindings
{
    // The app's vendor-SDK calls (MainActivity.OnCreate, ApeAndriodApp.ShowHelpCenter/ShowHelpAndSupport),
    // run through the Syravo binding code on the Mono.Android stand-in.
    public class VendorSdkCallsTests
    {
        [Fact]
        public void StartUpAndHelpCallsReachTheSdk()
        {
            var activity = new AndroidX.AppCompat.App.AppCompatActivity();

            // MainActivity.cs:68-76
            Chat.Instance.Init(activity, "YOUR_CHAT_ACCOUNT_KEY");
            Syravo.Core.Syravo.Instance.Init(activity, "https://support.example", "YOUR_SYRAVO_APP_ID", "YOUR_SYRAVO_CLIENT_ID");
            Syravo.Core.IIdentity identity = new Syravo.Core.AnonymousIdentity();
            Syravo.Core.Syravo.Instance.Identity = (Syravo.Core.IIdentity)identity;
            Syravo.Support.Support.Instance.Init(Syravo.Core.Syravo.Instance);

            // ApeAndriodApp.3.cs:1195-1213
            HelpCenterActivity.Builder().Show(activity);
            var chatEngine = ChatEngine.Engine();
            var chatConfiguration = ChatConfiguration.InvokeBuilder()
                .WithDepartmentFieldStatus(PreChatFormFieldStatus.Required)
                .WithNameFieldStatus(PreChatFormFieldStatus.Required)
                .WithEmailFieldStatus(PreChatFormFieldStatus.Required)
                .Build();
            MessagingActivity.Builder()
                .WithEngines(chatEngine)
                .Show(activity, chatConfiguration);

            Assert.Same(Syravo.Core.Syravo.Instance, Syravo.Core.Syravo.Instance);
            Assert.IsAssignableFrom<IEngine>(chatEngine);
            var calls = JavaVM.Calls;
            string[] expected = {
                "syravo/chat/Chat.init.(Landroid/content/Context;Ljava/lang/String;)V",
                "syravo/core/Syravo.init.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V",
                "syravo/core/AnonymousIdentity.<init>.()V",
                "syravo/core/Syravo.setIdentity.(Lsyravo/core/Identity;)V",
                "syravo/support/Support.init.(Lsyravo/core/Syravo;)V",
                "syravo/support/guide/HelpCenterConfiguration$Builder.show.(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V",
                "syravo/chat/ChatEngine.engine.()Lsyravo/messaging/Engine;",
                "syravo/chat/ChatConfiguration$Builder.build.()Lsyravo/chat/ChatConfiguration;",
                "syravo/messaging/MessagingConfiguration$Builder.withEngines.([Lsyravo/messaging/Engine;)Lsyravo/messaging/MessagingConfiguration$Builder;",
                "syravo/messaging/MessagingConfiguration$Builder.show.(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V",
            };
            Assert.Equal(expected, calls.Where(expected.Contains).Distinct());
        }
    }
}
