/*
 * Checks the game's rules one at a time through the Juego harness: scenery recycling, hero damage
 * and invulnerability, shot charging, charged shots that pass through a kill, enemy health and
 * freezing, saving the high score, and which state changes are allowed. Each test builds its own
 * Juego in a using block, so it is disposed when the test ends. Several tests also write static
 * members of Principal, such as Rand and Dificultad, directly. Those writes come after the Juego
 * is created and before the frames that read them.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using RunnerBot;
using Xunit;

namespace RoboRun.Tests {
    /// <summary>
    /// Las reglas sobre las que descansa el juego, por partes.
    /// </summary>
    public class ReglasTest {
        /// <summary>
        /// Touch coordinates: Centro is the X of the menu buttons, Jugar and Creditos are their Y,
        /// and Franja is a Y in the bottom strip. There a low X such as 300 jumps and an X of 1100
        /// shoots.
        /// </summary>
        const int Centro = 720, Jugar = 945, Creditos = 1245, Franja = 2300;

        /// <summary>
        /// Un azar que siempre sale en lo más bajo: plataformas a 300, edificios en X 100 y al frente.
        /// </summary>
        class AzarMinimo : Random {
            /// <summary>
            /// Overriding Sample makes NextDouble return 0 and Next(min, max) return min. Every
            /// random choice in the game then takes its lowest option, so the layout is the same on
            /// every run.
            /// </summary>
            protected override double Sample() => 0;
        }

        /// <summary>
        /// Counts live bullets by the runtime type name and the collision box width. The width is
        /// what tells them apart: a weak shot is 40 wide, a level-one shot 80 and a charged one
        /// 120.
        /// </summary>
        static int Balas(Juego j, int ancho) => j.Entidades.Count(e => e.GetType().Name == "Bala" && e.CajaColision.Area.Width == ancho);

        [Fact]
        public void Escena_PlataformasPicosYEdificiosSeRenuevan() {
            using var j = new Juego();
            // Rand is replaced after the Juego exists and before play starts, so everything
            // generated during the 55 frames uses the minimum roll.
            Principal.Rand = new AzarMinimo();
            j.Tocar(Centro, Jugar);
            // Keeping the first platform lets the test check that it was removed from both the
            // platform list and the entity list.
            Plataforma primera = j.Game.plataformas[0];
            j.Frames(55);
            var p = j.Game.plataformas;
            // Dos plataformas altas seguidas: la segunda lleva otra 900 más abajo.
            Assert.Equal(7, p.Count);
            Assert.Equal(300, p[^3].Posicion.Y);
            Assert.Equal(p[^3].Posicion.X + 300, p[^2].Posicion.X);
            Assert.Equal(300, p[^2].Posicion.Y);
            // The extra low platform shares X with the second high one and sits at Y 1200, the
            // height where the hero lands in the other tests.
            Assert.Equal(new Vector2(p[^2].Posicion.X, 1200), p[^1].Posicion);
            // La más vieja se fue al pasar el límite izquierdo.
            Assert.DoesNotContain(primera, p);
            Assert.DoesNotContain(primera, j.Entidades);
            float[] picos = j.Entidades.OfType<Pico>().Select(e => e.Posicion.X).OrderBy(x => x).ToArray();
            Assert.True(picos[0] >= Principal.Limite.Left);
            Assert.True(picos[^1] >= Principal.Dimensiones.X - 150);
            // Zip pairs each spike with the one before it in sorted order, so every gap between
            // neighbouring spikes must be 140 to 150 units.
            Assert.All(picos.Skip(1).Zip(picos), par => Assert.InRange(par.First - par.Second, 140, 150));
            // Los cinco edificios salieron de la pantalla y otros cinco entraron por la derecha.
            Assert.Equal(5, j.Game.edificios.Count);
            Assert.All(j.Game.edificios, e => Assert.True(e.Posicion.X > Principal.Dimensiones.X));
            // Matching the exact type Entidad excludes subclasses. Each building accounts for four
            // plain entities, so five buildings must leave exactly twenty.
            Assert.Equal(5 * 4, j.Entidades.Count(e => e.GetType() == typeof(Entidad)));
        }

        [Fact]
        public void Heroe_GolpesInvulnerabilidadYCaidaBajoElSuelo() {
            using var j = new Juego();
            j.JugarConPiso();
            // The first hit costs one of five health points and starts invulnerability. A hit 20
            // frames later changes nothing, while one 60 frames after the first does land.
            j.Golpear();
            Assert.Equal(4, j.Heroe.Salud);
            j.Frames(20);
            j.Golpear();
            Assert.Equal(4, j.Heroe.Salud);
            j.Frames(40);
            j.Golpear();
            Assert.Equal(3, j.Heroe.Salud);
            j.Frames(20);
            Assert.Equal(1200, j.Heroe.Posicion.Y);
            // Moving the hero just below Suelo must cost one health point and throw it upward,
            // with VelY below -50, within two frames.
            j.Heroe.Posicion.Y = Principal.Suelo + 10;
            j.Frames(2);
            Assert.Equal(2, j.Heroe.Salud);
            Assert.True(j.Heroe.VelY < -50);
        }

        [Fact]
        public void Disparos_LaCargaSubeDeNivelSoloPasadoSuTiempo() {
            using var j = new Juego();
            j.JugarConPiso();
            j.Presionar(1100, Franja);
            j.Frames(10);
            // After 10 frames held the charge is still at level 0, and by 25 frames it has reached
            // level 1. The threshold therefore lies between those two counts.
            Assert.Equal(0, j.Heroe.energia.Nivel);
            j.Frames(15);
            Assert.Equal(1, j.Heroe.energia.Nivel);
            j.Soltar(1100, Franja);
            Assert.Equal(1, Balas(j, 80));
            // Soltar antes de tiempo no dispara más que el disparo débil.
            j.Presionar(1100, Franja);
            j.Frames(5);
            j.Soltar(1100, Franja);
            // The 80-wide bullet from the first release is still counted, and the quick release
            // adds no 120-wide one.
            Assert.Equal(1, Balas(j, 80));
            Assert.Equal(0, Balas(j, 120));
        }

        [Fact]
        public void Disparos_UnDisparoCargadoSigueTrasMatarYSeGastaConLoQueHiere() {
            using var j = new Juego();
            j.JugarConPiso();
            j.Presionar(1100, Franja);
            // Holding for 45 frames reaches level 2, so releasing fires the 120-wide shot.
            j.Frames(45);
            // Both enemies stand in the bullet's path at the hero's height. The nearer one dies
            // and the farther one keeps 8 health, so the bullet passes through the kill and is
            // spent on its next hit. No 120-wide bullet is left afterwards.
            Enemigo primero = new Enemigo { Objetivo = j.Heroe, Posicion = new Vector2(480, 1200) };
            Enemigo segundo = new Enemigo { Objetivo = j.Heroe, Posicion = new Vector2(640, 1200) };
            Principal.AgregarEntidad(primero);
            Principal.AgregarEntidad(segundo);
            j.Soltar(1100, Franja);
            j.Frames(8);
            Assert.True(primero.Salud <= 0);
            Assert.Equal(8, segundo.Salud);
            Assert.Equal(0, Balas(j, 120));
            // Only the kill scores, so the score reads 1.
            Assert.Equal("1", j.Game.txtScore.Mensaje);
        }

        [Fact]
        public void Enemigos_SuSaludCreceConLaDificultadYSeDetienenAlTerminar() {
            using var j = new Juego();
            j.JugarConPiso();
            // With Dificultad at 25000 and contEnemigo one short of 8000, a single frame spawns an
            // enemy. Its health is 11, against the 9 seen at the start of play in the other file.
            Principal.Dificultad = 25000;
            j.Game.contEnemigo = 7999;
            j.Frames(1);
            Assert.Equal(11, Assert.Single(j.Entidades.OfType<Enemigo>()).Salud);
            // The platform under the enemy lets it land at 1200 and then walk left, toward the
            // hero.
            Principal.AgregarEntidad(new Plataforma { Posicion = new Vector2(1000, 1200) });
            Enemigo enemigo = new Enemigo { Objetivo = j.Heroe, Posicion = new Vector2(1000, 1190) };
            Principal.AgregarEntidad(enemigo);
            j.Frames(10);
            Assert.Equal(1200, enemigo.Posicion.Y);
            Assert.True(enemigo.Posicion.X < 1000);
            // Two frames are allowed after GameOver before X is sampled; five more frames must
            // then leave X unchanged.
            j.Game.GameOver();
            j.Frames(2);
            float x = enemigo.Posicion.X;
            j.Frames(5);
            Assert.Equal(x, enemigo.Posicion.X);
        }

        [Fact]
        public void Record_ArchivoIlegibleYNuevoRecordSoloAlSuperarOtro() {
            // The record file holds a sound flag, S or N, followed by the score. Here the part
            // after the flag is not a number, so sound starts off and no high score is shown.
            using var j = new Juego("Nxyz");
            Texto hi = j.Campo<Texto>("txtHiScore"), nuevo = j.Campo<Texto>("txtNuevoRecord");
            Assert.False(Principal.sonidos.HaySonido);
            Assert.False(hi.Visible);
            // Sin récord anterior se guarda el primero, sin anunciarlo.
            j.Tocar(Centro, Jugar);
            Principal.AgregaScore(2);
            j.Game.GameOver();
            // The first save writes N2: the N flag read from the file, followed by the score.
            Assert.Equal("N2", File.ReadAllText(j.Archivo));
            Assert.False(nuevo.Visible);
            // Sin superarlo, nada cambia.
            j.Tocar(Centro, Jugar);
            Assert.Equal("HI: 2", hi.Mensaje);
            Assert.True(hi.Visible);
            // A score of 1 does not beat 2, so the file keeps N2 and the new-record text stays
            // hidden.
            Principal.AgregaScore(1);
            j.Game.GameOver();
            Assert.Equal("N2", File.ReadAllText(j.Archivo));
            Assert.False(nuevo.Visible);
        }

        [Fact]
        public void Estados_PausaSoloEnJuegoYCreditosSoloDesdeElTitulo() {
            using var j = new Juego();
            // Pausing from the title is ignored, and so is pausing after game over. Touching the
            // credits button on the game-over screen leaves the state unchanged and the credits
            // text hidden.
            j.Game.PonerPausa();
            Assert.Equal("titulo", j.Estado);
            j.Tocar(Centro, Jugar);
            j.Game.GameOver();
            j.Game.PonerPausa();
            Assert.Equal("gameOver", j.Estado);
            j.Tocar(Centro, Creditos);
            Assert.Equal("gameOver", j.Estado);
            Assert.False(j.Campo<Texto>("txtCreditos").Visible);
        }
    }
}
