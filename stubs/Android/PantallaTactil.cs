// Stand-in for the phone's touchscreen: DesktopGL feeds no pointer into TouchPanel, so the
// pointer is fed in as one finger each frame, through MonoGame's internal TouchPanel.AddEvent,
// as MonoGame's Android view feeds its touches.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Android.Views {
    public class PantallaTactil : GameComponent {
        private static readonly MethodInfo agregarEvento = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
        private bool presionado;
        private Point ultimaPosicion;

        public PantallaTactil(Game juego) : base(juego) { }

        /// <summary>
        /// Un dedo en la pantalla: se posa (Pressed), se mueve (Moved) o se levanta (Released).
        /// </summary>
        public static void Tocar(TouchLocationState estado, Vector2 posicion) {
            agregarEvento.Invoke(null, new object[] { 0, estado, posicion });
        }

        public override void Update(GameTime gameTime) {
            MouseState raton = Mouse.GetState();
            bool abajo = raton.LeftButton == ButtonState.Pressed;
            if (abajo && !presionado) {
                Tocar(TouchLocationState.Pressed, raton.Position.ToVector2());
            } else if (abajo && raton.Position != ultimaPosicion) {
                Tocar(TouchLocationState.Moved, raton.Position.ToVector2());
            } else if (!abajo && presionado) {
                Tocar(TouchLocationState.Released, raton.Position.ToVector2());
            }
            presionado = abajo;
            ultimaPosicion = raton.Position;
        }
    }
}
