/*
 * Sprite that scrolls left at the scene speed and hands itself to Principal.BorrarEntidad once
 * past the left edge of Principal.Limite.
 */
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Pico:Entidad {
        public Pico() {
            AreaRecorte = new Rectangle(150, 2250, 150, 150);
            IndiceZ = 0.6f;
        }

        public override void Update(GameTime gameTime) {
            Posicion.X -= Principal.VelocidadEscena();
            if(Posicion.X<Principal.Limite.Left) {
                Principal.BorrarEntidad(this);
                return;
            }
            base.Update(gameTime);
        }
    }
}
