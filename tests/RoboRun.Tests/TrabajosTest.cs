/*
 * Drives each feature end to end the way a player would: it touches screen points through the
 * Juego harness, advances frames, and then checks the game state, the entities, the button labels,
 * the media player and the saved record file. The first test also starts the launcher as a
 * separate dotnet process, with HOME pointed at the harness folder. Settings written by one game
 * are read back by a later Juego opened on the same folder. Screens reuse the same touch points,
 * so one coordinate presses different buttons depending on the current state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using RunnerBot;
using Xunit;

namespace RoboRun.Tests {
    /// <summary>
    /// Un caso por cada cosa que el juego ofrece, por los toques del jugador.
    /// </summary>
    public class TrabajosTest {
        // Centros de los botones en la pantalla de 1440x2560.
        const int Centro = 720, Jugar = 945, Creditos = 1245, Sonido = 1715, Pausa = 75, Franja = 2300;

        /// <summary>
        /// Reads a button's label from its private _texto field through the harness's Campo helper.
        /// </summary>
        static string TextoDe(Boton b) => Juego.Campo<string>(b, "_texto");

        [Fact]
        public void Inicio_CargaElContenidoYMuestraElTitulo() {
            // S7 seeds the record with sound on and a high score of 7, which the title must then
            // show.
            using var j = new Juego("S7");
            // El lanzador abre la actividad, que crea el juego y lo corre hasta que se cierre.
            ProcessStartInfo inicio = new ProcessStartInfo("dotnet", "Launcher.dll") { RedirectStandardError = true, WorkingDirectory = AppContext.BaseDirectory };
            // HOME points at the test folder so the launched game uses the same record file as the
            // harness.
            inicio.Environment["HOME"] = j.Carpeta;
            using (Process lanzador = Process.Start(inicio)) {
                // The launcher is expected to keep running. An exit within five seconds fails the
                // test, with the launcher's standard error as the assertion message.
                bool termino = lanzador.WaitForExit(5000);
                lanzador.Kill();
                Assert.False(termino, lanzador.StandardError.ReadToEnd());
            }
            // On the title screen, textoGameOver and JugarOtravez serve as the caption and the
            // Jugar button, and the jump and shoot buttons are already visible.
            j.Frames(1);
            Assert.Equal("titulo", j.Estado);
            Assert.NotNull(Texturas.Sprites);
            Assert.NotNull(Principal.MusicaFondo);
            Assert.True(j.Game.textoGameOver.Visible);
            Assert.Equal("Minibot Run", j.Game.textoGameOver.Mensaje);
            Assert.Equal("Jugar", TextoDe(j.Game.JugarOtravez));
            Assert.Equal("Créditos", TextoDe(j.Campo<Boton>("btnCreditos")));
            Assert.Equal("Sonido: Sí", TextoDe(j.Campo<Boton>("btnSonido")));
            Assert.True(j.Game.btnSalto.Visible && j.Game.btnDisparo.Visible);
            Texto hi = j.Campo<Texto>("txtHiScore");
            Assert.True(hi.Visible);
            Assert.Equal("HI: 7", hi.Mensaje);
        }

        [Fact]
        public void Jugar_IniciaUnaPartidaQueAvanza() {
            using var j = new Juego();
            j.Tocar(Centro, Jugar);
            Assert.Equal("juego", j.Estado);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("0", j.Game.txtScore.Mensaje);
            Assert.True(j.Game.btnPausa.Visible);
            Assert.Equal(5, j.Entidades.OfType<Corazon>().Count());
            // The last platform's X is remembered to show that new ones keep arriving. After 60
            // frames the last platform is no more than 600 units left of that X.
            float escena = j.Game.posEscena, ultima = j.Game.plataformas[^1].Posicion.X;
            j.Frames(60);
            // El héroe cayó sobre la fila de plataformas del inicio.
            Assert.Equal(1200, j.Heroe.Posicion.Y);
            Assert.True(j.Game.posEscena > escena);
            Assert.True(j.Game.plataformas[^1].Posicion.X > ultima - 600);
            Assert.True(j.Entidades.OfType<Pico>().Any());
            Assert.Equal(5, j.Game.edificios.Count);
        }

        [Fact]
        public void Saltar_UnSaltoYOtroEnElAireYSoltarCortaLaSubida() {
            using var j = new Juego();
            j.JugarConPiso();
            // Pressing the strip at X 300 jumps, so after 3 frames the hero is rising and above
            // 1200.
            j.Presionar(300, Franja);
            j.Frames(3);
            Assert.True(j.Heroe.VelY < 0);
            Assert.True(j.Heroe.Posicion.Y < 1200);
            // Releasing mid-rise cuts the upward speed to zero or less.
            j.Soltar(300, Franja);
            Assert.True(j.Heroe.VelY >= 0);
            // El segundo salto, en el aire.
            j.Presionar(300, Franja);
            j.Frames(1);
            Assert.True(j.Heroe.VelY < 0);
            j.Soltar(300, Franja);
            // No hay un tercero.
            j.Presionar(300, Franja);
            j.Frames(1);
            // A third press in the air does nothing, so the hero keeps falling.
            Assert.True(j.Heroe.VelY > 0);
        }

        [Fact]
        public void Disparar_UnDisparoDebilYAlSoltarUnoCargado() {
            using var j = new Juego();
            j.JugarConPiso();
            j.Presionar(1100, Franja);
            // The press fires a 40-wide weak bullet at once. Holding 45 frames more reaches level
            // 2, and the release fires a single 120-wide bullet and resets the level to 0.
            j.Frames(1);
            Entidad debil = Assert.Single(j.Entidades, e => e.GetType().Name == "Bala");
            Assert.Equal(40, debil.CajaColision.Area.Width);
            j.Frames(45);
            Assert.Equal(2, j.Heroe.energia.Nivel);
            j.Soltar(1100, Franja);
            Entidad cargado = Assert.Single(j.Entidades, e => e.GetType().Name == "Bala");
            Assert.Equal(120, cargado.CajaColision.Area.Width);
            Assert.Equal(0, j.Heroe.energia.Nivel);
        }

        [Fact]
        public void Enemigos_LlegaCadaOchoSegundosYAlMorirDaUnPunto() {
            using var j = new Juego();
            j.JugarConPiso();
            // There is no enemy after 150 frames and exactly one by 210. A fresh enemy has 9
            // health.
            j.Frames(150);
            Assert.Empty(j.Entidades.OfType<Enemigo>());
            j.Frames(60);
            Enemigo enemigo = Assert.Single(j.Entidades.OfType<Enemigo>());
            Assert.Equal(9, enemigo.Salud);
            // Un disparo cargado, con el enemigo puesto en la línea de tiro, acaba con él.
            j.Presionar(1100, Franja);
            j.Frames(45);
            // The enemy is moved into line only after charging, because it walks in the meantime.
            EnLineaDeTiro(enemigo);
            j.Soltar(1100, Franja);
            j.Frames(5);
            Assert.True(enemigo.Salud <= 0);
            Assert.Equal("1", j.Game.txtScore.Mensaje);
            Enemigo nuevo = Assert.Single(j.Entidades.OfType<Enemigo>(), e => e != enemigo);
            // Ido lo que quedaba de aquel disparo, uno débil le quita uno al siguiente.
            j.Frames(35);
            EnLineaDeTiro(nuevo);
            int salud = nuevo.Salud;
            // A 5-frame press stays below level one, so only the weak shot fires, and it costs
            // exactly one health point.
            j.Presionar(1100, Franja);
            j.Frames(5);
            j.Soltar(1100, Franja);
            Assert.Equal(salud - 1, nuevo.Salud);
        }

        /// <summary>
        /// Puts the enemy at the hero's standing height, in front of the hero, and stops its
        /// vertical motion so the bullet meets it.
        /// </summary>
        static void EnLineaDeTiro(Enemigo enemigo) {
            enemigo.Posicion = new Vector2(600, 1200);
            enemigo.VelY = 0;
        }

        [Fact]
        public void Danio_CuestaCorazonesYSinEllosTerminaElJuegoConRecord() {
            // S1 gives an old record of 1, which the score of 2 beats.
            using var j = new Juego("S1");
            j.JugarConPiso();
            Principal.AgregaScore(2);
            j.Golpear();
            Assert.Equal(4, j.Heroe.Salud);
            // Losing a heart moves the fifth heart's crop rectangle to a different region of the
            // sprite sheet.
            Assert.Equal(new Rectangle(0, 2280, 120, 120), j.Game.Corazones[4].AreaRecorte);
            // Sixty frames wait out the invulnerability before the final hit.
            j.Frames(60);
            j.Heroe.Salud = 1;
            j.Golpear();
            Assert.Equal(0, j.Heroe.Salud);
            // At zero health the scene stops scrolling at once, but game over comes later, so the
            // loop allows up to 200 frames for it.
            Assert.Equal(0, Principal.VelocidadEscena());
            for (int i = 0; i < 200 && !Principal.EsGameOver(); i++) {
                j.Frames(1);
            }
            Assert.True(Principal.EsGameOver());
            // The music fades rather than stopping, leaving the volume below 0.1.
            Assert.True(MediaPlayer.Volume < 0.1f);
            Assert.Equal("Fin del Juego", j.Game.textoGameOver.Mensaje);
            Assert.Equal("Jugar Otra Vez", TextoDe(j.Game.JugarOtravez));
            Assert.True(j.Campo<Texto>("txtNuevoRecord").Visible);
            // The new record of 2 is saved with the S flag kept.
            Assert.Equal("S2", File.ReadAllText(j.Archivo));
            j.Tocar(Centro, Jugar);
            Assert.Equal("juego", j.Estado);
            Assert.Equal("HI: 2", j.Campo<Texto>("txtHiScore").Mensaje);
        }

        [Fact]
        public void Pausa_CongelaLaEscenaYSeReanudaOReinicia() {
            using var j = new Juego();
            j.Tocar(Centro, Jugar);
            j.Frames(10);
            // The pause button sits near the top of the screen, at Y 75.
            j.Tocar(Centro, Pausa);
            Assert.Equal("pausa", j.Estado);
            Assert.Equal("P A U S A", j.Game.textoGameOver.Mensaje);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            float escena = j.Game.posEscena;
            Vector2 heroe = j.Heroe.Posicion;
            // Ten paused frames move neither the scene nor the hero.
            j.Frames(10);
            Assert.Equal(escena, j.Game.posEscena);
            Assert.Equal(heroe, j.Heroe.Posicion);
            j.Tocar(Centro, Jugar);
            Assert.Equal("juego", j.Estado);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(j.Game.posEscena > escena);
            // Atrás en el teléfono: la aplicación pasa al fondo y Android la pausa.
            MainActivity actividad = new MainActivity();
            // Setting the activity's private g field to the harness game makes MoveTaskToBack act
            // on it, and the game must then be paused.
            typeof(MainActivity).GetField("g", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(actividad, j.Game);
            actividad.MoveTaskToBack(true);
            Assert.Equal("pausa", j.Estado);
            // While paused, the Sonido point toggles sound. The Creditos point starts a new run,
            // shown by posEscena dropping below its earlier value.
            j.Tocar(Centro, Sonido);
            Assert.Equal("Sonido: No", TextoDe(j.Campo<Boton>("btnSonido")));
            j.Tocar(Centro, Creditos);
            Assert.Equal("juego", j.Estado);
            Assert.True(j.Game.posEscena < escena);
        }

        [Fact]
        public void Creditos_SeMuestranYRegresarVuelveAlTitulo() {
            using var j = new Juego();
            j.Tocar(Centro, Creditos);
            Assert.Equal("creditos", j.Estado);
            Assert.True(j.Campo<Texto>("txtCreditos").Visible);
            Assert.True(j.Campo<Boton>("btnSalirCreditos").Visible);
            Assert.False(j.Game.JugarOtravez.Visible);
            // On the credits screen, the button at the Sonido point returns to the title.
            j.Tocar(Centro, Sonido);
            Assert.Equal("titulo", j.Estado);
            Assert.False(j.Campo<Texto>("txtCreditos").Visible);
            Assert.True(j.Game.JugarOtravez.Visible);
        }

        [Fact]
        public void Sonido_SeApagaSeGuardaYSeLeeAlVolverAEntrar() {
            string carpeta;
            using (var j = new Juego("S3")) {
                // With S3 seeded, turning sound off rewrites the record as N3 straight away.
                j.Tocar(Centro, Sonido);
                Assert.Equal("Sonido: No", TextoDe(j.Campo<Boton>("btnSonido")));
                Assert.Equal("N3", File.ReadAllText(j.Archivo));
                carpeta = j.Carpeta;
            }
            // Passing null with the old folder reuses the saved file, so sound stays off, the
            // music is not playing after Jugar, and the title shows HI: 3.
            using (var j = new Juego(null, carpeta)) {
                Assert.Equal("Sonido: No", TextoDe(j.Campo<Boton>("btnSonido")));
                Assert.False(Principal.sonidos.HaySonido);
                j.Tocar(Centro, Jugar);
                Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
                Assert.Equal("HI: 3", j.Campo<Texto>("txtHiScore").Mensaje);
            }
        }
    }
}
