/*
 * Text label. Setting Mensaje measures the text with Principal.Fuente, and the origin helpers
 * derive their anchor from that size, so they must be called after Mensaje is set. Draw writes the
 * text at depth 0.2 and, unless Sombra is zero, a black copy offset by Sombra at depth 0.201.
 */
using System;
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Texto {
        private Vector2 Tamanio;
        private String _mensaje;
        public String Mensaje {
            get {
                return _mensaje;
            }
            set {
                _mensaje = value;
                Tamanio = Principal.Fuente.MeasureString(_mensaje);
            }
        }
        public Vector2 Posicion { get; set; }
        public bool Visible { get; set; }
        public Vector2 Escala { get; set; }
        public Color ColorLetra { get; set; }
        private Vector2 Origen = Vector2.Zero;
        /// <summary>
        /// Offsets the shadow 5 pixels right and down; setting it to Vector2.Zero turns the shadow
        /// off.
        /// </summary>
        public Vector2 Sombra = new Vector2(5, 5);
        public Texto() {
            Visible = true;
            Escala = Vector2.One;
            ColorLetra = Color.White;
        }
        /// <summary>
        /// For a 200 by 40 message, the centred origin is (100, 20), top-centre is (100, 0) and
        /// top-right is (200, 0).
        /// </summary>
        public void CentrarOrigen() {
            Origen = Tamanio / 2;
        }
        public void OrigenArribaCentro() {
            Origen = new Vector2(Tamanio.X / 2, 0);
        }
        public void OrigenArribaDerecha() {
            Origen = new Vector2(Tamanio.X, 0);
        }
        public float Altura() {
            return Tamanio.Y;
        }
        public virtual void Update(GameTime gameTime) {

        }
        public virtual void Draw(GameTime gameTime) {
            if (Visible) {
                Principal.Lienzo.DrawString(Principal.Fuente, _mensaje, Posicion, ColorLetra, 0f, Origen, Escala, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.2f);
                if (Sombra != Vector2.Zero) {
                    Principal.Lienzo.DrawString(Principal.Fuente, _mensaje, Posicion+Sombra, Color.Black, 0f, Origen, Escala, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.201f);
                }
            }
        }
    }
}
