/*
 * Enemy shot that moves left a fixed 12 units per update, whatever the scene speed, and hands
 * itself to Principal.BorrarEntidad once past the left edge. Its tint alternates between brown and
 * white.
 */
using System;
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class BalaEnemiga:Entidad {
        private Int32 contColor = 0;
        float Velocidad = 12.0f;
        public BalaEnemiga() {
            AreaRecorte = new Rectangle(0, 2100, 60, 60);
            CentrarOrigen();
            CajaColision = new CajaColision() { Area = new Rectangle(-20, -20, 40, 40), Etiqueta = "enemigo", Entidad = this };
            Efecto = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
            IndiceZ = 0.6f;
            Tinte = Color.Brown;
        }

        public override void Update(GameTime gameTime) {
            Posicion.X -= Velocidad;
            if (Posicion.X < Principal.Limite.Left) {
                Principal.BorrarEntidad(this);
                return;
            } else {
                // The post-increment compares the old value, so the tint flips on every seventh
                // update, when the counter reads 6.
                if(contColor++ > 5) {
                    if(Tinte == Color.White) {
                        Tinte = Color.Brown;
                    } else {
                        Tinte = Color.White;
                    }
                    contColor = 0;
                }
            }
            base.Update(gameTime);
        }
    }
}
