/*
 * Android entry activity that builds the game, shows the game's View from its service container as
 * the activity content, and starts its loop. When the activity pauses, it asks the game to pause
 * through PonerPausa.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace RoboRun {
    /// <summary>
    /// Single-instance launch, fixed portrait orientation and the listed ConfigurationChanges keep
    /// one activity, and its game is not rebuilt on rotation or keyboard changes.
    /// </summary>
    [Activity(Label = "Minibot Run"
        , MainLauncher = true,
         AlwaysRetainTaskState = true
        , Theme = "@style/Theme.Splash"
         , LaunchMode = Android.Content.PM.LaunchMode.SingleInstance
         , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden
        )]
    public class MainActivity : Microsoft.Xna.Framework.AndroidGameActivity {
        private Game1 g;
        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            

            g = new Game1();
            SetContentView(g.Services.GetService(typeof(View)) as View);


            g.Run();

        }
        protected override void OnPause() {
            base.OnPause();
            g.PonerPausa();
        }
    }
}
