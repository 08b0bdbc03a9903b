/*
 * Platform sprite that does not move itself. Its origin is the top centre, and its 3-pixel-high
 * collision strip tagged plataforma runs along the top edge, which is what Robot looks for when
 * landing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RunnerBot {
    public class Plataforma:Entidad {
        public Plataforma() {
            AreaRecorte = new Rectangle(0, 1200, 300, 300);
            Origen = new Vector2(150, 0);
            CajaColision = new CajaColision() { Area = new Rectangle(-150,0,300,3), Etiqueta = "plataforma", Entidad = this };
            IndiceZ = 0.7f;
        }
        public override void Update(GameTime gameTime) {
            base.Update(gameTime);
        }
    }
}
