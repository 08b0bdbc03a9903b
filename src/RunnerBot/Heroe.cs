/*
 * Player robot. Update reads Principal.tocaSalto and tocaDisparo to run jumping, one air jump,
 * charged shooting, hit reactions and blinking invulnerability, then leaves gravity, landing and
 * animation to Robot.Update. The constructor leaves it waiting. Iniciar must run before play,
 * since only Iniciar sets Salud, the origin and the falling start state. Energia is moved to its
 * position on each update.
 */
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Heroe:Robot {
        /// <summary>
        /// Solo debe recibir un salto en cada tacazo
        /// </summary>
        private bool PuedeSaltarOtraVez;
        /// <summary>
        /// true cuando la mano esta presionando,
        /// false cuando se dejó de presionar
        /// </summary>
        private bool NoHaSoltado = false;
        /// <summary>
        /// true cuando esta cargando un disparo
        ///     puede ser disparo debil o fuerte
        /// </summary>
        private bool CargandoDisparo = false;
        /// <summary>
        /// Tiempo que lleva en el aire luego de recibir un golpe
        /// </summary>
        private int tiempoSufriendo;
        /// <summary>
        /// Cuando es true, no puede recibir daño
        /// </summary>

        private bool Invulnerable;

        /// <summary>
        /// Tiempo que debe esperar para activarse el estado Invulnerable
        /// </summary>
        private int tiempoInvuln;

        /// <summary>
        /// Energia que sale del Heroe
        /// </summary>
        public Energia energia;
        /// <summary>
        /// Tiempo de Carga del atque debil o fuerte
        /// </summary>
        private int tiempoCarga = 0;
        /// <summary>
        /// Duración de la carga para el ataque normal
        /// </summary>
        const int cargaN1 = 495;
        /// <summary>
        /// Duración de la carga para el ataque fuerte
        /// </summary>
        const int cargaN2 = 1320;
        
        public Heroe() {
            Posicion = new Vector2(Principal.Dimensiones.X / 8, Principal.Limite.Top);
            edo = Estado.esperando;
            EresEnemigo = false;
            energia = new Energia();
            CajaColision = new CajaColision() { Area = new Rectangle(-20, -204, 96, 204), Entidad = this, Etiqueta="Heroe" };
            cuadroCorreIni = 0;
            cuadroCorreFin = 9;
            cuadroSubiendo = 12;
            cuadroBajando = 14;
        }

        public void Iniciar() {
            Posicion = new Vector2(Principal.Dimensiones.X / 8, Principal.Limite.Top);
            Origen = new Vector2(150, 262);
            numCuadro = 0;

            PuedeSaltarOtraVez = true;
            NoHaSoltado = false;
            CargandoDisparo = false;

            NoVePlataforma = false;
            tiempoSufriendo = 0;
            Invulnerable = false;
            tiempoInvuln = 0;
            contArma = 0;
            Salud = 5;
            Rotacion = 0;
            IndiceZ = 0.3f;
            Visible = true;
            edo = Estado.cayendo;
        }

        public override void Update(GameTime gameTime) {
            // NoHaSoltado clears only once the jump flag is released, so a held press triggers at
            // most one jump.
            if (!Principal.tocaSalto) {
                NoHaSoltado = false;
            }
            switch (edo) {
                case Estado.corriendo:
                    PuedeSaltarOtraVez = true;
                    if (Principal.tocaSalto && !NoHaSoltado) {
                        NoHaSoltado = true;
                        Saltar();
                    }
                    break;
                case Estado.sufriendo:
                    // Robot.Update has no case for sufriendo, so gravity is applied here. Once the
                    // knock-back peaks, NoHaSoltado is set, so a press still held from before
                    // cannot jump right away.
                    VelY += Gravedad;
                    if (VelY >= 0) {
                        NoHaSoltado = true;
                        Caer();
                    }
                    break;
                case Estado.subiendo:
                    // Releasing early zeroes VelY and starts the fall, which gives a shorter jump.
                    if (!Principal.tocaSalto) {
                        VelY = 0;
                        Caer();
                    }
                    break;
                case Estado.cayendo:
                    // Sinking below Suelo costs health and throws the hero back up with the strong
                    // knock-back.
                    if (Posicion.Y > Principal.Suelo) {
                        Afectado(true);
                    } else {
                        if (Principal.tocaSalto && PuedeSaltarOtraVez && !NoHaSoltado) {
                            PuedeSaltarOtraVez = false;
                            NoHaSoltado = true;
                            Saltar();
                        }
                    }
                    break;
            }
            if(edo != Estado.sufriendo && edo != Estado.muriendo && !Invulnerable) {
                Entidad e = Principal.Colisiona(this, "enemigo");
                if (e!=null) {
                    Afectado();
                }
            }
            if(edo==Estado.subiendo || edo==Estado.cayendo || edo==Estado.corriendo) {
                if(Principal.tocaDisparo) {
                    // CargandoDisparo holds the previous update's fire flag, assigned after this
                    // block. The first pressed update therefore fires a level 0 shot at once, and
                    // the later held updates build charge.
                    if(CargandoDisparo) {
                        tiempoCarga += gameTime.ElapsedGameTime.Milliseconds;
                        // Above 1320 ms the energy reaches level 2, and above 495 ms level 1. The
                        // charge sound plays only on the step up from the level just below.
                        if(tiempoCarga>cargaN2) {
                            if(energia.Nivel == 1) {
                                Principal.sonidos.Reproducir("carga");
                            }
                            energia.Nivel = 2;
                        } else if(tiempoCarga>cargaN1) {
                            if(energia.Nivel == 0) {
                                Principal.sonidos.Reproducir("carga");
                            }
                            energia.Nivel = 1;
                        } else {
                            energia.Nivel = 0;
                        }
                    } else {
                        Bala d = new Bala(0) {
                            Posicion = Posicion + new Vector2(150, -124)
                        };
                        Principal.AgregarEntidad(d);
                        tiempoCarga = 0;
                        contArma = 9;
                    }
                } else {
                    // On release, a charged shot fires according to the time held: 1400 ms gives
                    // level 2, 800 ms gives level 1, and 300 ms adds nothing beyond the opening
                    // level 0 shot.
                    if (CargandoDisparo) {
                        if(tiempoCarga > cargaN2) {
                            Bala dis = new Bala(2) {
                                Posicion = Posicion + new Vector2(150,-124)
                            };
                            Principal.AgregarEntidad(dis);
                        } else if(tiempoCarga > cargaN1) {
                            Bala dis = new Bala(1) {
                                Posicion = Posicion + new Vector2(150, -124)
                            };
                            Principal.AgregarEntidad(dis);
                        }
                        tiempoCarga = 0;
                        energia.Nivel = 0;
                    }
                }
            }
            CargandoDisparo = Principal.tocaDisparo;
            if (edo == Estado.sufriendo) {
                tiempoSufriendo += gameTime.ElapsedGameTime.Milliseconds;
                // Bit 32 of the elapsed milliseconds alternates frames 35 and 34 every 32 ms for
                // the first 396 ms. For example, 40 ms shows 35 and 70 ms shows 34.
                if ((tiempoSufriendo & 32) != 0 && tiempoSufriendo<396) {
                    numCuadro = 35;
                } else {
                    numCuadro = 34;
                }
            }
            // tiempoInvuln counts updates, not milliseconds. Invulnerability lasts 48 updates, and
            // during the last 35 the hero is visible only on odd counts.
            if (Invulnerable) {
                if(tiempoInvuln<36) {
                    Visible = (tiempoInvuln%2 == 1);
                }
                tiempoInvuln--;
                if (tiempoInvuln <= 0) {
                    Invulnerable = false;
                    Visible = true;
                }
            }
            energia.Posicion = Posicion;
            base.Update(gameTime);
        }

        /// <summary>
        /// A lethal hit stops the scene, launches a death hop of -19.8 (VelSalto times 0.6) and
        /// centres the origin on the 300 by 300 frame. Any other hit knocks the hero up by -13.2,
        /// or by -59.4 after sinking below the ground, clears the charge and grants 48 updates of
        /// invulnerability.
        /// </summary>
        private void Afectado(bool SuperSalto = false) {
            Salud--;
            Principal.CambiaSaludHeroe();
            if (Salud <= 0) {
                Principal.PararEscena();
                VelY = VelSalto*0.6f;
                numCuadro = 33;
                edo = Estado.muriendo;
                tiempoCarga = 0;
                energia.Nivel = 0;
                Origen = AreaRecorte.Size.ToVector2() / 2;
                Invulnerable = false;
                Visible = true;
                Principal.sonidos.Reproducir("muerte");
            } else {
                VelY = VelSalto * (SuperSalto ? 1.8f : 0.4f);
                contTiempo = 0;
                PuedeSaltarOtraVez = true;
                numCuadro = 33;
                tiempoSufriendo = 0;
                edo = Estado.sufriendo;
                tiempoCarga = 0;
                energia.Nivel = 0;
                tiempoInvuln = 48;
                Invulnerable = true;
                Principal.sonidos.Reproducir("danio");
            }
        }
    }
}
