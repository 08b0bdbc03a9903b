using System;
using Microsoft.Xna.Framework;

namespace RunnerBot {
    /// <summary>
    /// Charge glow drawn over the hero while a shot is charging.
    /// </summary>
    public class Energia:Entidad {
        /// <summary>
        /// Nivel de 0 a 2 que tiene el efecto y el disparo
        /// </summary>
        public Int32 Nivel { get; set; }
        /// <summary>
        /// Espera del tiempo entre animaciones
        /// </summary>
        private Int32 contTiempo;
        /// <summary>
        /// Indica cual imagen se esta dibujando
        /// </summary>
        private Int32 numCuadro;
        /// <summary>
        /// Son los milisegundos que dura cada animacion
        /// </summary>
        private const Int32 lapsoAnim = 20 * 5 / 2;
        public Energia() {
            AreaRecorte = new Rectangle(0, 0, 300, 300);
            numCuadro = 0;
            DefineAreaRecorte();
            IndiceZ = 0.2f;
            Origen = new Vector2(150, 262);
            contTiempo = 0;
            Visible = false;
            Nivel = 0;
        }

        public override void Update(GameTime gameTime) {
            if (Nivel == 0) {
                Visible = false;
            } else {
                Visible = true;
                contTiempo += gameTime.ElapsedGameTime.Milliseconds;
                if (contTiempo > lapsoAnim) {
                    contTiempo -= lapsoAnim;
                    numCuadro++;
                    if(numCuadro>=10) {
                        numCuadro = 0;
                    }
                }
                DefineAreaRecorte();
            }

            base.Update(gameTime);
        }

        private void DefineAreaRecorte() {
            // Level 1 frames are 36–45 and level 2 frames are 46–55, looping through 10 each.
            int cuadro = numCuadro + 36;
            if(Nivel==2) {
                cuadro += 10;
            }
            AreaRecorte.X = ((cuadro % 8) * 300);
            AreaRecorte.Y = ((cuadro / 8) * 300);
        }
    }
}
