/*
 * Enemy robot that drops in at the right edge, walks left, fires at fixed intervals, takes damage
 * from player shots and dies with a hop. Its Update handles horizontal motion, bouncing back up
 * from below the ground, switching to escape, shot hits, the damage tint and firing. Robot.Update
 * then applies the shared vertical physics and animation. Objetivo must be set before it runs,
 * since both running and landing read it.
 */
using System;
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Enemigo:Robot {
        /// <summary>
        /// Tiempo en el que debe ponerse al rojo si lo disparan
        /// </summary>
        private int contDanio;
        /// <summary>
        /// Tiempo para que dispare
        /// </summary>
        private int ContDisparo;
        /// <summary>
        /// Velocidad a la que corre
        /// </summary>
        public float VelX = -1.5f;
        private Color TinteNormal = Color.White;
        public Enemigo() {
            Posicion = new Vector2(Principal.Dimensiones.X, Principal.Limite.Top);
            Efecto = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
            Origen = new Vector2(150, 262);
            CajaColision = new CajaColision() { Area = new Rectangle(-76, -204, 96, 204), Entidad = this, Etiqueta = "enemigo" };
            NoVePlataforma = false;
            // Salud is an integer, so Dificultad adds whole steps: 25000 gives 9 + 2 = 11.
            Salud = 9 + Principal.Dificultad / 10000;
            Rotacion = 0;
            // A random 0 to 0.99 both speeds the enemy up (VelX between -1.5 and -2.49) and nudges
            // IndiceZ, so overlapping enemies get distinct depths.
            Single tmp = Principal.Rand.Next(100) * 0.01f;
            VelX -= tmp;
            edo = Estado.cayendo;
            Tinte = TinteNormal;
            IndiceZ = 0.4f + (tmp/100);
            EresEnemigo = true;
            // Starting at -100 delays the first shot to 200 updates after spawning; later shots
            // come every 100 updates.
            ContDisparo = -100;
            cuadroCorreIni = 65;
            cuadroCorreFin = 66;
            cuadroSubiendo = 69;
            cuadroBajando = 71;
            numCuadro = cuadroBajando;
        }

        public void RecibeDanio(int Valor) {
            Salud -= Valor;
            Principal.sonidos.Reproducir("choque");
            if (Salud <= 0) {
                Principal.AgregaScore(1);
                Morir();
                Principal.AgregaEnemigo(Objetivo);
            } else {
                contDanio = 5;
                Tinte = Color.Brown;
            }
        }

        private void Morir() {
            numCuadro = 64;
            edo = Estado.muriendo;
            VelY = -16.5f;
            Tinte = TinteNormal;
            Principal.sonidos.Reproducir("muerteenem");
        }

        public override void Update(GameTime gameTime) {
            // Stopped and dying enemies skip movement, hits and firing, while Robot.Update still
            // moves a dying one.
            if (edo != Estado.parado && edo!=Estado.muriendo) {
                Posicion.X += VelX;
                if (Posicion.X < Principal.Limite.Left) {
                    Principal.BorrarEntidad(this);
                    return;
                } else {
                    // Saltar(true) sets VelY to -66, throwing the enemy back up once it sinks 50
                    // units short of Suelo.
                    if (edo == Estado.cayendo && Posicion.Y > Principal.Suelo - 50) {
                        // Enemigos que atraviesan el suelo
                        this.Saltar(true);
                    } else if (edo == Estado.corriendo) {
                        // Si ya pasó al Heroe, se pone más rápido
                        if (Posicion.X < Objetivo.Posicion.X * 2.5f) {
                            edo = Estado.escapando;
                            Principal.sonidos.Reproducir("acelera");
                        } else 
                        if (Principal.EsGameOver()) {
                            edo = Estado.parado;
                            numCuadro = cuadroCorreIni;
                        }
                    } else if (edo == Estado.escapando) {
                        // This runs every update while escaping, so the speed compounds: -2
                        // becomes -3, then -4.5.
                        VelX *= 1.5f;
                    }
                    Entidad e = Principal.Colisiona(this, "disparo");
                    if (e != null) {
                        Bala b = (Bala)e;
                        // Salud is read before RecibeDanio lowers it, so the shot keeps whatever
                        // value exceeds this enemy's health.
                        RecibeDanio(b.ValorActual(Salud));
                    }
                    if (contDanio > 0) {
                        contDanio--;
                        if(contDanio<=0) {
                            Tinte = TinteNormal;
                        }
                    }
                    // The counter keeps growing in other states, so the shot fires on the first
                    // update back in one of the listed states.
                    if ((++ContDisparo) >= 100) {
                        if (edo == Estado.corriendo || edo == Estado.subiendo || edo == Estado.cayendo) {
                            ContDisparo = 0;
                            BalaEnemiga dis = new BalaEnemiga() {
                                Posicion = Posicion + new Vector2(0, -124)
                            };
                            Principal.AgregarEntidad(dis);
                            Principal.sonidos.Reproducir("disparoenem");
                        }
                    }
                }
            }
            base.Update(gameTime);
        }
    }
}
