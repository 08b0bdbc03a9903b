/*
 * Shared physics, state machine and sprite-sheet animation for the hero and the enemies. Update
 * applies gravity by state, moves by VelY, then checks platforms to fall off or land. It then
 * advances the frame counter and maps the frame number onto a grid of 300-pixel cells. Subclasses
 * set the frame ranges and EresEnemigo and call Saltar and Caer to change state; enemies need
 * Objetivo set.
 */
using System;
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Robot:Entidad {
        /// <summary>
        /// Velocidad del Robot, puede ser negativa
        /// </summary>
        public float VelY;
        /// <summary>
        /// Salud del robot
        /// </summary>
        public Int32 Salud;
        /// <summary>
        /// Espera del tiempo entre animaciones
        /// </summary>
        protected Int32 contTiempo;
        /// <summary>
        /// Indica cual imagen se esta dibujando
        /// </summary>
        protected Int32 numCuadro;
        /// <summary>
        /// Velocidad que tendra al subir
        /// </summary>
        protected const float VelSalto = -33f;
        /// <summary>
        /// Velocidad que se modificara durante la caida
        /// </summary>
        protected const float Gravedad = 1.5555f;
        /// <summary>
        /// Velocidad maxima de caida (en valor absoluto)
        /// </summary>
        protected const float VelMax = 50f;
        /// <summary>
        /// Son los milisegundos que dura cada animacion
        /// </summary>
        private const Int32 lapsoAnim = 50;
        /// <summary>
        /// Esta cayendo y no esta sobre plataforma
        /// </summary>
        protected Boolean NoVePlataforma;
        /// <summary>
        /// El objetivo solo para enemigos, es el robot del jugador
        /// </summary>
        public Robot Objetivo;
        /// <summary>
        /// Cuadros que faltan mostrando el arma tras disparar
        /// </summary>
        protected Int32 contArma;
        /// <summary>
        /// Frame ranges set by each subclass: the run loops from cuadroCorreIni to cuadroCorreFin,
        /// a rise stops animating at cuadroSubiendo, and a fall stops at cuadroBajando.
        /// </summary>
        protected int cuadroCorreIni;
        protected int cuadroCorreFin;
        protected int cuadroSubiendo;
        protected int cuadroBajando;
        /// <summary>
        /// Selects the sound names, the sideways drift while dying, and whether a finished death
        /// removes the robot or calls GameOver. It also gates the checks against Objetivo, which
        /// only enemies make.
        /// </summary>
        protected Boolean EresEnemigo;
        protected Estado edo;
        /// <summary>
        /// estados posibles de los robots
        /// </summary>
        protected enum Estado {
            corriendo,
            subiendo,
            cayendo,
            sufriendo,
            muriendo,
            esperando,
            parado,
            escapando
        }
        public Robot() {
            AreaRecorte = new Rectangle(0, 0, 300, 300);
        }

        public override void Update(GameTime gameTime) {
            switch (edo) {
                case Estado.subiendo:
                    VelY += Gravedad;
                    if (VelY >= 0) {
                        Caer();
                    }
                    break;
                case Estado.cayendo:
                    VelY += Gravedad;
                    if (VelY > VelMax) {
                        VelY = VelMax;
                    }
                    // This is recorded before the move, so a robot already overlapping a platform
                    // is not landed on it below. It lands only when this update's move carries it
                    // into a platform from outside.
                    Entidad p = Principal.Colisiona(this, "plataforma");
                    NoVePlataforma = (p != null);
                    break;
                case Estado.muriendo:
                    // Switching the hero to esperando ends the muriendo handling, so GameOver is
                    // called only once.
                    if (Posicion.Y > Principal.Dimensiones.Y) {
                        if(EresEnemigo) {
                            Principal.BorrarEntidad(this);
                            return;
                        } else {
                            edo = Estado.esperando;
                            Principal.Instancia.GameOver();
                        }
                    } else {
                        VelY += Gravedad;
                        Posicion.X += (EresEnemigo) ? 5 : -2;
                    }
                    break;
            }
            Posicion.Y += VelY;
            switch(edo) {
                case Estado.corriendo:
                    // With no platform underfoot, an enemy jumps if its target is higher on screen
                    // (smaller Y) and otherwise drops, while the hero always drops.
                    Entidad e = Principal.Colisiona(this, "plataforma");
                    if (e == null) {
                        if(EresEnemigo) {
                            if(Objetivo.Posicion.Y<Posicion.Y) {
                                Saltar();
                            } else {
                                Caer();
                            }
                        } else {
                            Caer();
                        }
                    }
                    break;
                case Estado.cayendo:
                    if (!NoVePlataforma) {
                        Entidad p = Principal.Colisiona(this, "plataforma");
                        if (p != null) {
                            // Snaps to the platform's Y, which a Plataforma's top-edge origin
                            // places on its top surface.
                            Posicion.Y = p.Posicion.Y;
                            VelY = 0;
                            edo = Estado.corriendo;
                            if(EresEnemigo) {
                                Principal.sonidos.Reproducir("golpecaidaenem");
                            } else {
                                Principal.sonidos.Reproducir("golpecaida");
                            }
                            if(EresEnemigo) {
                                // An enemy that lands while its target is waiting or dying stands
                                // still on its first running frame.
                                if(Objetivo.edo==Estado.esperando || Objetivo.edo==Estado.muriendo) {
                                    numCuadro = cuadroCorreIni;
                                    edo = Estado.parado;
                                }
                            }
                        }
                    }
                    break;
            }
            if(edo == Estado.corriendo) {
                contTiempo += gameTime.ElapsedGameTime.Milliseconds;
                // Frames step every 50 ms and keep the leftover time. For example, the hero's run
                // loops through frames 0 to 9 and wraps back to 0.
                if (contTiempo > lapsoAnim) {
                    contTiempo -= lapsoAnim;
                    numCuadro++;
                    if (numCuadro>cuadroCorreFin) {
                        numCuadro = cuadroCorreIni;
                    }
                }
            } else if(edo==Estado.subiendo) {
                // Saltar starts two frames before cuadroSubiendo, so a rise plays two frames and
                // then holds. Caer starts at cuadroSubiendo and a fall plays up to cuadroBajando,
                // for example 12 to 14 for the hero.
                if (numCuadro < cuadroSubiendo) {
                    contTiempo += gameTime.ElapsedGameTime.Milliseconds;
                    if (contTiempo > lapsoAnim) {
                        contTiempo -= lapsoAnim;
                        numCuadro++;
                    }
                }
            } else if(edo==Estado.cayendo) {
                if (numCuadro < cuadroBajando) {
                    contTiempo += gameTime.ElapsedGameTime.Milliseconds;
                    if (contTiempo > lapsoAnim) {
                        contTiempo -= lapsoAnim;
                        numCuadro++;
                    }
                }
            }
            DefineAreaRecorte();

            base.Update(gameTime);
        }

        /// <summary>
        /// While contArma lasts, frames below 16 shift 16 ahead, using up one count per call. The
        /// frame number then maps to an 8-column grid of 300-pixel cells: frame 5 gives (1500, 0),
        /// or (1500, 600) while contArma is positive.
        /// </summary>
        private void DefineAreaRecorte() {
            int cuadro = numCuadro;
            if (contArma > 0) {
                if(cuadro<16) {
                    cuadro += 16;
                }
                contArma--;
            }
            AreaRecorte.X = ((cuadro % 8) * 300);
            AreaRecorte.Y = ((cuadro / 8) * 300);
        }

        /// <summary>
        /// SuperSalto doubles the upward speed to -66.
        /// </summary>
        protected void Saltar(bool SuperSalto = false) {
            VelY = VelSalto * ((SuperSalto) ? 2 : 1);
            numCuadro = cuadroSubiendo - 2;
            contTiempo = 0;
            if (EresEnemigo) {
                Principal.sonidos.Reproducir("saltoenem");
            } else {
                Principal.sonidos.Reproducir("salto");
            }
            edo = Estado.subiendo;
        }
        protected void Caer() {
            numCuadro = cuadroSubiendo;
            contTiempo = 0;
            // Marking NoVePlataforma when the fall starts inside a platform stops the landing
            // check from catching that same platform straight away.
            Entidad p = Principal.Colisiona(this, "plataforma");
            if (p != null) {
                NoVePlataforma = true;
            }
            edo = Estado.cayendo;
        }
    }
}
