// Stand-in for MonoGame's Android activity; its static Activity stands in for MonoGame-Android's
// Game.Activity, which the desktop Game lacks.
namespace Microsoft.Xna.Framework {
    public class AndroidGameActivity : Android.App.Activity {
        /// <summary>
        /// La actividad en curso, que el juego alcanza como Activity.
        /// </summary>
        public static AndroidGameActivity Activity { get; private set; }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState) {
            Activity = this;
            base.OnCreate(savedInstanceState);
        }
    }
}
