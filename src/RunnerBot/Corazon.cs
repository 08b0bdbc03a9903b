/*
 * Sprite that holds a threshold _nivel. CambiaEstado picks the source rect at y 2280 when the
 * given level is below that threshold and the one at y 2160 otherwise. For example, threshold 3
 * with level 2 gives 2280.
 */
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Corazon : Entidad {
        int _nivel;
        public Corazon(int Nivel) {
            _nivel = Nivel;
            AreaRecorte = new Rectangle(0, 2160, 120, 120);
            OrigenArribaDerecha();
            IndiceZ = 0.2f;
            Tinte = Color.White;
        }

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);
        }

        public void CambiaEstado(int nivelActual) {
            if(nivelActual<_nivel) {
                AreaRecorte = new Rectangle(0, 2280, 120, 120);
            } else {
                AreaRecorte = new Rectangle(0, 2160, 120, 120);
            }
        }
    }
}
