/*
 * Base drawable game object that draws one region of the sprite sheet at Posicion, using its
 * origin, scale, rotation, tint, effects and layer depth. It can carry a collision box whose Area
 * is relative to Posicion. The origin helpers derive Origen from AreaRecorte, so AreaRecorte must
 * be set first. ColisionaCon compares both boxes in world coordinates, and Update is empty so that
 * subclasses can override it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RunnerBot
{
    public class Entidad
    {
        public bool Visible { get; set; }
        public bool Pausable { get; set; }

        public Rectangle AreaRecorte;
        public Vector2 Origen = Vector2.Zero;
        public Vector2 Escala = Vector2.One;
        public float IndiceZ = .5f;
        protected Texture2D _textura;
        public SpriteEffects Efecto;
        public Color Tinte = Color.White;
        public float Rotacion;
        public Vector2 Posicion;
        public CajaColision CajaColision;

        public Entidad()
        {
            Visible = true;
            Pausable = true;
            // The shared sprite sheet is read at construction, so it must already be loaded.
            _textura = Texturas.Sprites;
        }

        public void CentrarOrigen()
        {
            // Integer division truncates, so a width of 33 gives an origin X of 16.
            Origen = new Vector2(AreaRecorte.Width / 2, AreaRecorte.Height / 2);
        }

        public void OrigenArribaCentro()
        {
            Origen = new Vector2(AreaRecorte.Width / 2, 0);
        }

        public void OrigenArribaDerecha()
        {
            Origen = new Vector2(AreaRecorte.Width, 0);
        }

        // Método para verificar colisiones
        public bool ColisionaCon(Entidad e)
        {
            // This is an axis-aligned overlap test that uses <=, so boxes that only touch edges
            // count as colliding. For example, a box spanning X 0..10 and another starting at X 10
            // overlap on X. Both entities need a non-null CajaColision.
            if (e.Posicion.X + e.CajaColision.Area.X <= Posicion.X + CajaColision.Area.X + CajaColision.Area.Width &&
                Posicion.X + CajaColision.Area.X <= e.Posicion.X + e.CajaColision.Area.X + e.CajaColision.Area.Width &&
                e.Posicion.Y + e.CajaColision.Area.Y <= Posicion.Y + CajaColision.Area.Y + CajaColision.Area.Height &&
                Posicion.Y + CajaColision.Area.Y <= e.Posicion.Y + e.CajaColision.Area.Y + e.CajaColision.Area.Height)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public virtual void Update(GameTime gameTime)
        { }

        public virtual void Draw(GameTime gameTime)
        {
            if (Visible)
            {
                Principal.Lienzo.Draw(
                     _textura,
                     Posicion,
                     AreaRecorte,
                     Tinte,
                     Rotacion,
                     Origen,
                     Escala,
                     Efecto,
                     IndiceZ);
            }
            // This debug overlay is drawn even when the entity is invisible, as a half-transparent
            // black box at layer depth 0.
            if (Principal.VerCajasColision)
            {
                if (CajaColision != null)
                {
                    Principal.Lienzo.Draw(
                        Texturas.Pixel,
                        Posicion + CajaColision.Area.Location.ToVector2(),
                        null,
                        Color.Black * .5f,
                        0,
                        Vector2.Zero,
                        CajaColision.Area.Size.ToVector2(),
                        SpriteEffects.None,
                        0f);

                }

            }
        }

    }
}
