/*
 * A rectangular button with a centered text label, drawn over either a solid color fill or a
 * region of the sprite sheet. The constructor fixes the area and text scale, then CambiaTexto
 * measures the label with the shared font and centers it inside the area. Contiene hit-tests a
 * point against that same area. Draw does nothing until Visible is set, which the constructor
 * leaves false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace RunnerBot
{
    public class Boton
    {
        string _texto;
        Rectangle Area;
        public bool Visible { get; set; }
        public Vector2 EscalaTexto { get; set;}
        private Vector2 PosicionTexto;
        public Color ColorTexto;
        public Color ColorFondo;
        private Rectangle _textura;

        public Boton(string Etiqueta, Vector2 Posicion, Vector2 Tamanio, Rectangle Textura = default(Rectangle), Vector2 escalaTexto = default(Vector2))
        {
            // A zero vector means no scale was given and becomes One, so a zero text scale can't
            // be requested.
            EscalaTexto = escalaTexto == Vector2.Zero ? Vector2.One : escalaTexto;

            Area = new Rectangle(Posicion.ToPoint(), Tamanio.ToPoint());
            // This must come after Area and EscalaTexto are set, because centering the label uses
            // both.
            CambiaTexto(Etiqueta);
            ColorTexto = Color.Black;
            ColorFondo = Color.White;
            _textura = Textura;
        }

        public bool Contiene(Vector2 Punto)
        {
            return Area.Contains(Punto);
        }


        /// <summary>
        /// The position is computed only here, so a later change to EscalaTexto doesn't move the
        /// text until this is called again.
        /// </summary>
        public void CambiaTexto(string Etiqueta)
        {
            _texto = Etiqueta;
            Vector2 TamanioTexto = Principal.Fuente.MeasureString(_texto) * EscalaTexto;
            // Example: an area at (10,20) with size 100x40 and text measuring 60x20 places the
            // text at (30,30).
            PosicionTexto = Area.Location.ToVector2() + (Area.Size.ToVector2() - TamanioTexto) / 2;
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
            if (Visible)
            {
                // Dibuja el texto primero
                if (_texto != "")
                {
                    Principal.Lienzo.DrawString(Principal.Fuente, _texto, PosicionTexto, ColorTexto, 0, Vector2.Zero, EscalaTexto, SpriteEffects.None, 0.05f);
                }

                if (_textura.IsEmpty)
                {
                    // The one-pixel texture, scaled by the area size, fills the whole rectangle
                    // with ColorFondo.
                    Principal.Lienzo.Draw(Texturas.Pixel, Area.Location.ToVector2(), null, ColorFondo, 0, Vector2.Zero, Area.Size.ToVector2(), SpriteEffects.None, 0.06f);
                }
                else
                {
                    Principal.Lienzo.Draw(Texturas.Sprites, Area, _textura, ColorFondo, 0, Vector2.Zero, SpriteEffects.None, 0.06f);
                }
            }
        }
    }
}
