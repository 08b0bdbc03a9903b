/*
 * Player shot whose charge level (0, 1 or 2) sets its hit box, its damage pool and its starting
 * frame. Each update it moves right by 50 minus the scene speed, animates charged shots every 60
 * ms, and hands itself to Principal.BorrarEntidad once past the right edge of Principal.Limite.
 * Enemies draw damage from it through ValorActual.
 */
using Microsoft.Xna.Framework;

namespace RunnerBot {
    class Bala:Entidad {
        float Velocidad;
        int Valor;
        private int _nivel;
        private int _cuadro;
        private int _contador;
        private const int lapsoAnim = 20 * 3;
        /// <summary>
        /// Crea una bala
        /// </summary>
        /// <param name="nivel">0 = sin carga
        /// 1 = carga intermedia
        /// 2 = carga completa </param>
        public Bala(int nivel) {
            _nivel = nivel;
            _contador = 0;
            // The disparo tag is what Enemigo.Update looks for through Principal.Colisiona.
            CajaColision = new CajaColision() { Etiqueta = "disparo", Entidad = this };
            if (_nivel == 0) {
                CajaColision.Area = new Rectangle(-20, -20, 40, 40);
                _cuadro = 0;
                Valor = 1;
            } else if (_nivel == 1) {
                CajaColision.Area = new Rectangle(-50, -40, 80, 80);
                _cuadro = 1;
                Valor = 4;
            } else if (_nivel == 2) {
                CajaColision.Area = new Rectangle(-80, -60, 120, 120);
                _cuadro = 1;
                Valor = 10;
            }
            // The frame number indexes both Principal.Posiciones and Principal.Origenes, so the
            // source rect and origin change together.
            CambiaCuadro();
            Velocidad = 50.0f;
            IndiceZ = 0.5f;
            if (_nivel == 0) {
                Principal.sonidos.Reproducir("disparo1");
            } else {
                Principal.sonidos.Reproducir("disparo2");
            }
        }

        private void CambiaCuadro() {
            AreaRecorte = Principal.Posiciones[_cuadro];
            Origen = Principal.Origenes[_cuadro];
        }

        /// <summary>
        /// Returns the full remaining Valor, then subtracts the target's health, and the shot stays
        /// alive while any value is left. For example, a level 2 shot (10) hitting health 9 returns
        /// 10 and keeps 1 for the next enemy.
        /// </summary>
        public int ValorActual(int menos) {
            int ret = Valor;
            Valor -= menos;
            if (Valor <= 0) {
                Principal.BorrarEntidad(this);
            }
            return ret;
        }

        public override void Update(GameTime gameTime) {
            Posicion.X += Velocidad - Principal.VelocidadEscena();
            if (Posicion.X > Principal.Limite.Right) {
                Principal.BorrarEntidad(this);
            } else {
                if(_nivel>0) {
                    _contador += gameTime.ElapsedGameTime.Milliseconds;
                    if(_contador>lapsoAnim) {
                        // Level 1 runs 1, 2, 3, 4 and then swings between 3 and 4. Level 2 goes 1,
                        // 2, jumps to 5, and then swings between 5 and 6.
                        if(_cuadro==2 && _nivel==2) {
                            _cuadro = 5;
                        } else if(_cuadro==4 || _cuadro==6) {
                            _cuadro--;
                        } else {
                            _cuadro++;
                        }
                        CambiaCuadro();
                        // Subtracting instead of zeroing carries the leftover milliseconds into
                        // the next frame step.
                        _contador -= lapsoAnim;
                    }
                }
                base.Update(gameTime);
            }
        }
    }
}
