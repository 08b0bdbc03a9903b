using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using System.IO;

namespace RunnerBot
{
	/// <summary>
	/// Clase de tipo Game que representa nuestro juego
	/// </summary>
	public class Principal :Game
	{
        private enum Estado
        {
            titulo = 0,
            inicioOleada = 1,
            juego = 2,
            gameOver = 3,
            pausa = 4,
            creditos = 5,
        };
		public static Color ColorFondo = new Color(187, 168, 144);
		public static Random Rand = new Random();
		public static Principal Instancia;
		public static SpriteBatch Lienzo;
		public static GraphicsDeviceManager Graphics;
		public static Point Dimensiones;
		public static Rectangle Limite;
		public static int FrameRate;
		public static bool VerCajasColision = false;
		public static SpriteFont Fuente;
        public static Matrix scale;
        public static float scaleX;
        public static float scaleY;
        public static bool tocaSalto = false;
        public static bool tocaDisparo = false;
        public static bool tocaStart = false;
        public static Rectangle AreaBotones;
		//Entidades
		public Heroe heroe;
		public static int Suelo;
		//Textos
		public Texto titulo;
        public Texto textoGameOver;
		//Escenario
		public List<Plataforma> plataformas;
        public float posEscena;
        public float velEscena;
		public float sigPlataforma;
        public float sigPico;
		//Recursos visuales
        private Estado edo;
        public Corazon[] Corazones;
        public Boton JugarOtravez, btnReiniciar, btnPausa;
        //Recursos para enemigo:
        public int contEnemigo;
        public int lapsoEnemigo;
        //Recursos para touch
        public Boton btnDisparo, btnSalto;
        
        //Variables para el score
        int score;
        public Texto txtScore;
        int hiScore;
        Texto txtHiScore;      
        public static Rectangle[] Posiciones;
        public static Vector2[] Origenes;
        public static int Dificultad;
        public List<Edificio> edificios;
        public static Sonidos sonidos;
        public static Song MusicaFondo;
        Texto txtNuevoRecord;
        int contNuevoRecord;
        Boton btnCreditos,btnSonido;
        Boton btnSalirCreditos;
        Texto txtCreditos; //Contendrá todos los creditos del juego
        //Listas de entidades, textos y botones del juego
        private List<Entidad> Entidades = new List<Entidad>();
        private List<Texto> Textos = new List<Texto>();
        private List<Boton> Botones = new List<Boton>();
        public Principal(Point dimensiones, int framerate)
		{
			Dimensiones = dimensiones; //Guarda dimensiones predeterminadas del videojuego
            //Crea límite para la cámara que siga al jugador
            Limite = new Rectangle(Point.Zero, dimensiones);
			// Limite extends a quarter of the screen width beyond every edge. For example, at 800
			// wide, Left is -200, so objects are removed only well off screen.
			Limite.Inflate(dimensiones.X / 4, dimensiones.X / 4);
			Graphics = new GraphicsDeviceManager(this); //Creamos manejador de gráficos

            //activar ambas orientaciones verticales posibles
            // Orientaciones: Portrait y PortraitDown
            Graphics.SupportedOrientations = DisplayOrientation.Portrait | DisplayOrientation.PortraitDown;

			Content.RootDirectory = "Content"; //Se define la ubicación de los recursos
			//Creamos un temporizador para que ajuste los frames por segundo
			FrameRate = framerate;
			IsFixedTimeStep = true;
			// At 30 FPS, each fixed step is about 33 ms. Per-frame speeds such as velEscena are
			// measured in pixels per step.
			TargetElapsedTime = TimeSpan.FromSeconds(1f / FrameRate);
			Instancia = this;
            //Posición del suelo en el escenario
            Suelo = 1800;
            // The touch strip starts 150 below the ground and fills the rest of the screen height.
            // This assumes Dimensiones.Y is greater than 1950.
            AreaBotones = new Rectangle(0, Suelo + 150, Dimensiones.X, Dimensiones.Y - Suelo - 150);
            //Inicializamos objeto sonidos con el content manager (para poder buscar los sonidos en la carpeta correcta)
            sonidos = new Sonidos(Content);
        }

        public Principal(Point dimensions) : this(dimensions, 30) { }//La llamada predeterminada son 30FPS
        /// Inicializa las variables, pero no las carga en memoria
        protected override void Initialize()
		{
            //Primero asignamos las imagenes pertinentes al plataformado:
            //Suelo de gran tamaño
            Posiciones = new Rectangle[]{
                new Rectangle(0,2100,60,60), //Bloque sólido diminuto
                new Rectangle(300,2200,150,100), //Bloque sólido mediano
                new Rectangle(450,2175,150,150), //plataforma pequeña no pasable desde abajo
                new Rectangle(600,2175,300,150), //plataforma mediana no pasable desde abajo
                new Rectangle(900,2175,300,150), //plataforma mediana no pasable desde abajo
                new Rectangle(1200,2152,300,196), //plataforma mediana pasable desde abajo
                new Rectangle(1500,2152,300,196), //plataforma mediana pasable desde abajo
            };
            //Definimos la posición que tendrá el orígen de sprite en cada plataforma
            Origenes = new Vector2[]{
                new Vector2(30,30), //Bloque sólido diminuto
                new Vector2(30,50), //Bloque sólido mediano
                new Vector2(10,75), //plataforma pequeña no pasable desde abajo
                new Vector2(200,75), //plataforma mediana no pasable desde abajo
                new Vector2(200,75), //plataforma mediana no pasable desde abajo
                new Vector2(200,98), //plataforma mediana pasable desde abajo
                new Vector2(200,98) //plataforma mediana pasable desde abajo
            };
            base.Initialize(); //Llamado del padre que es una clase Game
        }

        /// Cargamos los recursos del content manager a la memoria RAM
        /// Es el recomendado para poder usar la memoria mucho más eficiente
        /// Bloquea la pantalla hasta cargar _todos_ los recursos
        protected override void LoadContent()
		{
            Lienzo = new SpriteBatch(GraphicsDevice);

            //Primero asignamos las imagenes pertinentes al videojuego
            Fuente = Content.Load<SpriteFont>("Default");
            Texturas.Sprites = Content.Load<Texture2D>("sprites");
            Texturas.Pixel = Content.Load<Texture2D>("Pixel");


            //Carga de los efectos de sonido
            sonidos.CargaSonido("seleccion");
            sonidos.CargaSonido("salto");
            sonidos.CargaSonido("golpecaida");
            sonidos.CargaSonido("saltoenem");
            sonidos.CargaSonido("golpecaidaenem");
            sonidos.CargaSonido("disparo1");
            sonidos.CargaSonido("disparo2");
            sonidos.CargaSonido("acelera");
            sonidos.CargaSonido("choque");
            sonidos.CargaSonido("danio");
            sonidos.CargaSonido("disparoenem");
            sonidos.CargaSonido("carga");
            sonidos.CargaSonido("muerte");
            sonidos.CargaSonido("muerteenem");

            //Carga de canciones de fondo
            MusicaFondo = Content.Load<Song>("MusicaFondo");

            //Instanciamos y agregamos entidades al videojuego
            heroe = new Heroe();
            plataformas = new List<Plataforma>();
            edificios = new List<Edificio>();

            //Arreglo de Entidades corazon, se separan las entidades para mostrarse, y asi mismo el cambio de estado
            this.Corazones = new Corazon[5];
            for (int i = 0; i < 5; i++)
            {
                this.Corazones[i] = new Corazon(i + 1);
                // Heart i is placed 130 px further left from the right edge. The hearts are built
                // with values 1 to 5 so each one can compare against the hero's health.
                this.Corazones[i].Posicion = new Vector2(Dimensiones.X - (i * 130), 0);
            }
            //Carga y muestra el score del jugador
			this.txtScore = new Texto{ Mensaje = "0", Posicion = Vector2.Zero, Visible = false, Escala = Vector2.One * 2 };
			Textos.Add(txtScore);
            
            //Carga puntuación mas alta
            string rawData = CargaDatos();
            this.hiScore = 0;
            sonidos.HaySonido = true;
            if(rawData != "")
            {
                try
                {
                    //Checa cual es la configuración del sonido:
                    sonidos.HaySonido = rawData.Substring(0, 1) == "S";
                    // If TryParse fails, it leaves hiScore at 0.
                    int.TryParse(rawData.Substring(1), out this.hiScore);
                }catch { } //Si algo falla durante la carga del hiScore, el valor será 0.
               
            }
            // The record line sits two score-text heights down and stays hidden until a record
            // exists.
            this.txtHiScore = new Texto { Mensaje = "HI: "+this.hiScore.ToString(), Posicion = new Vector2(0,txtScore.Altura()*2), Visible = hiScore > 0, Escala = Vector2.One };

            this.txtNuevoRecord = new Texto
            {
                Mensaje = "Nuevo Record",
                Posicion = new Vector2(Dimensiones.X / 2, Dimensiones.Y / 8),
                Visible = false,
                Escala = Vector2.One * 2.5f
            };
            txtNuevoRecord.CentrarOrigen();//Colocamos el origen en el centro para que quede horizonta/Verti-Centrado
            this.Textos.Add(txtNuevoRecord);
            Textos.Add(txtHiScore);

            //Agrega texto de "minibot run" y eventuales mensajes en el juego
            this.titulo = new Texto { Mensaje = "Hola mundo", Posicion = new Vector2(0, 60), Visible = false, Escala = Vector2.One };
			Textos.Add(titulo);
            //Agrega texto del gameover, con el centro colocado en el centro del area
            this.textoGameOver = new Texto { Mensaje = "Minibot Run", Posicion = new Vector2(Dimensiones.X / 2, Dimensiones.X / 2), Visible = false,
                Escala = Vector2.One * 2.5f};
            textoGameOver.CentrarOrigen();
            Textos.Add(textoGameOver);

            //Agrega el texto de los créditos, oculto hasta que se soliciten
            this.txtCreditos = new Texto
            {
                Mensaje = "estudio.example\r\n\r\nProgramación\r\nAutor Uno\r\n@autor_uno\r\n\r\nArte Gráfico\r\nArtista Dos\r\n\r\n\r\nMúsica\r\n\"Mega Rust\"\r\npor Twin Musicom \r\n(twinmusicom.org)",
                Posicion = new Vector2(110, 110),
                Visible = false,
                Escala = Vector2.One * 1.5f
            };
            Textos.Add(txtCreditos);

            //Agregamos las instrucciones para el touch:
            
            //Boton para encender opciones de juego
            this.JugarOtravez = new Boton("Jugar", new Vector2(-400 +Dimensiones.X / 2, 150 + Dimensiones.X / 2), new Vector2(800, 150));
            Botones.Add(JugarOtravez);
            //Boton para reiniciar la partida
            this.btnReiniciar = new Boton("Reiniciar", new Vector2(-400 + Dimensiones.X / 2, 450 + Dimensiones.X / 2), new Vector2(800, 150));
            btnReiniciar.Visible = false;
            Botones.Add(btnReiniciar);
            //Boton para pausa
            this.btnPausa = new Boton("", new Vector2(645, 0), new Vector2(150, 150), new Rectangle(150, 2100, 150, 150));
            btnPausa.Visible = false;
            Botones.Add(btnPausa);
            this.btnSalto = new Boton("Saltar",
                new Vector2(0, AreaBotones.Y),
                new Vector2(Dimensiones.X / 2, AreaBotones.Height));
            btnSalto.Visible = true;
            // Nearly transparent at rest. Update raises it to 0.7 while the zone is pressed.
            btnSalto.ColorFondo = Color.LightBlue * 0.01f;
            btnSalto.ColorTexto = Color.White;
            Botones.Add(btnSalto);
            this.btnDisparo = new Boton("Disparar",
                new Vector2(Dimensiones.X / 2, AreaBotones.Y),
                new Vector2(Dimensiones.X / 2, AreaBotones.Height));
            btnDisparo.Visible = true;
            btnDisparo.ColorFondo = Color.LightPink * 0.01f;
            btnDisparo.ColorTexto = Color.White;
            Botones.Add(btnDisparo);

           Botones.Add(
               this.btnCreditos = new Boton("Créditos", new Vector2(-400 + Dimensiones.X / 2, 450 + Dimensiones.X / 2), new Vector2(800, 150))
           );
            this.btnCreditos.Visible = true;

            //CREDITOS
            Botones.Add(
                this.btnSalirCreditos = new Boton("Regresar", new Vector2(-400 + Dimensiones.X / 2, Dimensiones.X + 200),
                    new Vector2(800, 150))
            );
            this.btnSalirCreditos.Visible = false;

            //Botón para prender o apagar el sonido
            Botones.Add(
                this.btnSonido = new Boton("Sonido: "+ (sonidos.HaySonido? "Sí" : "No") , new Vector2(-400 + Dimensiones.X / 2, Dimensiones.X + 200),
                    new Vector2(800, 150))
                );
            this.btnSonido.Visible = true;

            // Must run last, because Titulo uses the buttons, texts and lists created above.
            this.Titulo(); //Inicia las cosas listas para el videojuego.
		}//Fin LoadContent
        private void Titulo()
        {
            this.JugarOtravez.Visible = true;
            this.textoGameOver.Visible = true;
            // Setting velEscena to 0 lets DesvanecerMusica fade out any music still playing on the
            // title screen.
            this.Entidades.Clear();
            this.plataformas.Clear();
            this.velEscena = 0;
            sonidos.Reproducir("acelera", 0.5f);

            this.edo = Estado.titulo;
        }
        protected override void UnloadContent() { }

        /// Termina la aplicación
        public static void ExitApp() => Instancia.ExitGame();
        public void ExitGame() => Exit();

        /// Regresa la instancia de la entidad con la que hubo colisión, o null en caso de que no hubiera
		public static Entidad Colisiona(Entidad e, string Etiqueta)
		{
			Entidad colisiona = null;
			foreach (Entidad otro in Instancia.Entidades)
			{
				// An entity without a collision box is skipped, and so is the entity itself. The
				// first match wins, following list order.
				if (e != otro && otro.CajaColision != null && otro.CajaColision.Etiqueta == Etiqueta && e.ColisionaCon(otro))
				{
					colisiona = otro;
					break;
				}
			}
			return colisiona;
		}

        //Cambia el estado al crazon para mostrar la salud del jugador
		public static void CambiaSaludHeroe()
		{
            //Cambiamos el estado de los corazones en relación a la salud del heroe
			for (int i = 0; i < 5; i++){
				Instancia.Corazones[i].CambiaEstado(Instancia.heroe.Salud);
            }   
		}

        /// Asigna el texto del mensaje en pantalla
        public static void Mensaje(string Texto) => Instancia.titulo.Mensaje = Texto;
        /// Agrega texto al final del mensaje actual
        public static void AgregarMensaje(string Texto) => Instancia.titulo.Mensaje += Texto;

        //Da la velocidad del movimiento del escenario
		public static float VelocidadEscena()=> Instancia.velEscena;

        //Detiene el movimiento del escenario
		public static void PararEscena() => Instancia.velEscena = 0;
		
        public void GameOver()
        {
            //Si el score es mayor al hiScore, guarda el score como nuevo registro.
            if(score > hiScore)
            {
                // The file is written only when the record is beaten. hiScore itself is updated
                // later in IniciarJuego, which lets txtNuevoRecord compare against the old record
                // first.
                GuardaDatos((sonidos.HaySonido? "S" : "N") + score.ToString());
            }
            this.textoGameOver.Mensaje = "Fin del Juego";
            this.textoGameOver.CentrarOrigen();
            this.textoGameOver.Visible = true;
            this.JugarOtravez.CambiaTexto("Jugar Otra Vez");
            this.JugarOtravez.Visible = true;
            //Indicamos nuevo record si así es el caso
            this.txtNuevoRecord.Visible = hiScore>0 && score > hiScore;
            this.btnPausa.Visible = false;
            //Pone estado "Fin del juego"
            this.edo = Estado.gameOver;
               
        }
        //Esta función inicia un nuevo juego, pone las variables globales en sus valores predeterminados por default
        public void IniciarJuego()
        {
            this.JugarOtravez.Visible = false;
            this.JugarOtravez.CambiaTexto("Reanudar Juego");
            this.btnReiniciar.Visible = false;
            this.textoGameOver.Visible = false;
            this.textoGameOver.Mensaje = "P A U S A";
            this.textoGameOver.Escala = Vector2.One * 1.5f;
            this.textoGameOver.CentrarOrigen();
            this.txtNuevoRecord.Visible = false;
            this.btnPausa.Visible = true;
            this.btnCreditos.Visible = false;
            this.btnSonido.Visible = false;
			//Borramos todas las entidades para que el juego inicie limpio y listo para funcionar
            Entidades.Clear();

            Dificultad = 0;

            this.heroe.Iniciar();
            // The hero and its energy are added before the platforms, so reverse-order updates
            // process them after the scenery moves.
            Entidades.Add(this.heroe);
            Entidades.Add(this.heroe.energia);

            //Hacemos el primer avance de las plataformas
            this.plataformas.Clear();
            //Colocamos un suelo maestro del tamaño del area que se vea
            this.posEscena = Dimensiones.X;
            this.sigPlataforma = 0;
            //plataformas dinamicas
            while (this.sigPlataforma < posEscena)
            {
                Plataforma ruta = new Plataforma { Posicion = new Vector2(sigPlataforma, 1200) };
                plataformas.Add(ruta);
                Entidades.Add(ruta);
                sigPlataforma += 300;
            }

            sigPico = 0;
            while (this.sigPico < posEscena)
            {
                Pico pico = new Pico { Posicion = new Vector2(sigPico, Suelo) };
                Entidades.Add(pico);
                sigPico += 150;
            }

            //Creamos el fondo del juego:
            edificios.Clear();
            for(int i = 0; i < 5; i++)
            {
                Edificio e = new Edificio(true);
                e.Agregar();
                edificios.Add(e);
            }

            //Definimos la velocidad del escenario
            velEscena = 10;

            //Carga los corazones de salud
			for (int i = 0; i < 5; i++)
			{
				// Hearts are entities so they are drawn and updated with the rest. IniciarJuego
				// clears the list, so they are added again every game.
				Entidades.Add(this.Corazones[i]);
            }
            //Cambia los corazones de color
            CambiaSaludHeroe();
            
            //Para la dificultad:
            //Durante el juego se introducirán enemigos periódicamente, y con el tiempo se vendrán con mayor frecuencia

            //Lapso de tiempo que pasa antes de meter un enemigo
            contEnemigo = 0;
            lapsoEnemigo = 8000; //8 segundos entre cada vez que se mete un enemigo

            //Si el score es mayor al hiscore, AQUI se agrega el hiScore en caso de ser superado
            if (score > hiScore)
            {
                hiScore = score;
                GuardaDatos((sonidos.HaySonido? "S" : "N") + hiScore.ToString());
                txtHiScore.Mensaje = "HI: " + hiScore.ToString();
                txtHiScore.Visible = true;
            }
            score = 0;
            txtScore.Mensaje = score.ToString();
            txtScore.Visible = true;
            this.txtScore.ColorLetra = Color.White;
            // Stop, then replay from the start, so a new game never continues the faded or paused
            // track.
            MediaPlayer.Stop();
            //Para MediaPlayer.
            MediaPlayer.Volume = 0.1f;
            MediaPlayer.IsRepeating = true; //Concatena la musica hasta el final
            if (sonidos.HaySonido)
            {
                MediaPlayer.Play(MusicaFondo);
            }

            //Transfiere al estado "juego"
            this.edo = Estado.juego;
        } //Fin función IniciarJuego()

		//Aumenta el score del jugador
		public static void AgregaScore(int Valor)
		{
			Instancia.score += Valor;
			Instancia.txtScore.Mensaje = Instancia.score.ToString();
		}

        /// Genera y agrega el enemigo a la posición del Heroe para que le persiga
		public static void AgregaEnemigo(Robot heroe)
		{
			Enemigo n = new Enemigo { Objetivo = heroe };
			AgregarEntidad(n);
            // Resetting the counter here means the spawn interval is measured from the last enemy,
            // whoever adds it.
            Instancia.contEnemigo = 0; //Reinicia el contador de nuevo enemigo
        }
        
        public static void AgregarEntidad(Entidad e) => Instancia.Entidades.Add(e);

        public static void BorrarEntidad(Entidad e) => Instancia.Entidades.Remove(e);

        public static bool EsGameOver() => Instancia.edo == Estado.gameOver;
		
		public static void GuardaDatos(string Datos) {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(documentsPath, "robotrun.dat");
            System.IO.File.WriteAllText(filePath, Datos);
		}
		
		public static string CargaDatos() {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(documentsPath, "robotrun.dat");
            string datos = "";
            if (File.Exists(filePath))
            {
                datos = File.ReadAllText(filePath);
            }
            return datos;
		}

        //Actualiza los componentes del videojuego, se llama constantemente a la frecuencia del juego
        protected override void Update(GameTime gameTime) {
            //Aqui ponemos la logica refrescable del juego
            tocaSalto = false;
            tocaDisparo = false;
            TouchCollection tuCo = TouchPanel.GetState();
            GamePadState gpadPrincipal = GamePad.GetState(PlayerIndex.One);
            KeyboardState kbs = Keyboard.GetState();
            // esperar a que se suelte el boton start si el control estaba presente al data ENTER
            if (gpadPrincipal.IsConnected && tocaStart)
            {
                if (gpadPrincipal.Buttons.Start != ButtonState.Pressed)
                {
                    tocaStart = false;
                }
            }
            if (edo == Estado.juego)
            {
                // A fresh first touch only checks the pause button. Jump and shoot touches are
                // read only on frames where the first touch is not newly pressed.
                if (tuCo.Count > 0 && tuCo[0].State == TouchLocationState.Pressed)
                {
                    //Verifica si el usuario tocó el botón de pausa
                    Vector2 toqPos = new Vector2(tuCo[0].Position.X / scaleX, tuCo[0].Position.Y / scaleY);
                    if (btnPausa.Contiene(toqPos))
                    {
                        PonerPausa();
                        //La función de pausa permite poner pausa No más. Restablecer el videojuego solamante usando el mismo botón pausa
                    }
                }
                else
                {
                    foreach (var t in tuCo)
                    {
                        if (t.State == TouchLocationState.Pressed || t.State == TouchLocationState.Moved)
                        {//Si ha tocado la pantalla
                            // This compares raw touch coordinates with the viewport, not scaled
                            // game coordinates. The left half means jump and the right half means
                            // shoot.
                            if (t.Position.X < GraphicsDevice.Viewport.Width / 2)
                            {
                                tocaSalto = true;
                            }
                            else
                            {
                                tocaDisparo = true;
                            }
                        }
                    }
                }
                if (gpadPrincipal.IsConnected)
                {
                    if (gpadPrincipal.Buttons.A == ButtonState.Pressed || gpadPrincipal.DPad.Up == ButtonState.Pressed)
                    {
                        tocaSalto = true;
                    }
                    if (gpadPrincipal.Buttons.B == ButtonState.Pressed || gpadPrincipal.Buttons.X == ButtonState.Pressed
                        || gpadPrincipal.Triggers.Right > 0.5f)
                    {
                        tocaDisparo = true;
                    }
                }
                if (gpadPrincipal.IsConnected && !tocaStart)
                {
                    if (gpadPrincipal.Buttons.Start == ButtonState.Pressed)
                    {
                        PonerPausa();
                    }

                }
            }//Edo == Estado.juego
            else if(edo == Estado.gameOver || edo == Estado.titulo)
            {
                //Rutina para iniciar el juego cuando se toca la pantalla
                if (tuCo.Count > 0)
                {
                    // Menu buttons react on Released, so the press that started a game is not seen
                    // again in the next state.
                    if (tuCo[0].State == TouchLocationState.Released)
                    {//Si ha tocado la pantalla
                        //Codigo para botones
                        Vector2 toqPos = new Vector2(tuCo[0].Position.X / scaleX, tuCo[0].Position.Y / scaleY);
                        if (JugarOtravez.Contiene(toqPos))
                        {
                            this.IniciarJuego();
                        }
                        else if (btnCreditos.Contiene(toqPos) && edo == Estado.titulo)
                        {
                            Creditos(false);
                        }
                        else if (btnSonido.Contiene(toqPos) && edo == Estado.titulo)
                        {
                            this.alternarSonido(!sonidos.HaySonido);
                        }
                        //En caso de que no toque un botón, no hace nada
                    }
                }
                //Rutina para iniciar el juego cuando se toca un botón del gamepad (Start)
                if(gpadPrincipal.IsConnected)
                {
                    // IniciarJuego runs first and then sets tocaStart, so the held Start is not
                    // read as a pause in the juego state.
                    if (gpadPrincipal.Buttons.Start == ButtonState.Pressed)
                    {
                        this.IniciarJuego();
                        tocaStart = true;
                    }
                }
                if(edo == Estado.titulo && kbs.IsKeyDown(Keys.C))
                {
                    Creditos(false);
                }
            }// Edo = gameOver
            else if(edo == Estado.pausa)
            {
                if (tuCo.Count > 0)
                {
                    if (tuCo[0].State == TouchLocationState.Released)
                    {//Si ha tocado la pantalla
                        //Codigo para botones
                        Vector2 toqPos = new Vector2(tuCo[0].Position.X / scaleX, tuCo[0].Position.Y / scaleY);
                        if (JugarOtravez.Contiene(toqPos))
                        {
                            //Reanuda el juego
                            edo = Estado.juego;
                            //Reanuda la musica de fondo
                            if (sonidos.HaySonido)
                            {
                                // Resume only works after PonerPausa paused the music. If sound
                                // was off when the game started, nothing was playing, so Play
                                // starts the song from the beginning.
                                if (MediaPlayer.State == MediaState.Paused)
                                {
                                    MediaPlayer.Resume();

                                }
                                else
                                {
                                    MediaPlayer.Play(MusicaFondo);
                                }
                            }
                            textoGameOver.Visible = false;
                            this.JugarOtravez.Visible = false;
                            this.btnReiniciar.Visible = false;
                            this.btnSonido.Visible = false;
                            this.btnPausa.Visible = true;
                            // This blocks a held Start from pausing again right after resuming by
                            // touch.
                            tocaStart = true;
                        }
                        else if (btnReiniciar.Contiene(toqPos))
                        {
                            this.IniciarJuego();
                        }else if (btnSonido.Contiene(toqPos))
                        {
                            this.alternarSonido(!sonidos.HaySonido);
                        }
                    }
                }
                //Rutina para reanudar el juego cuando se toca un botón del gamepad (Start)
                if (gpadPrincipal.IsConnected && !tocaStart)
                {
                    if (gpadPrincipal.Buttons.Start == ButtonState.Pressed)
                    {
                        //Reanuda el juego
                        edo = Estado.juego;
                        //Reanuda la musica de fondo
                        if (sonidos.HaySonido)
                        {
                            if (MediaPlayer.State == MediaState.Paused)
                            {
                                MediaPlayer.Resume();

                            }
                            else
                            {
                                MediaPlayer.Play(MusicaFondo);
                            }
                        }
                        textoGameOver.Visible = false;
                        this.JugarOtravez.Visible = false;
                        this.btnReiniciar.Visible = false;
                        this.btnSonido.Visible = false;
                        this.btnPausa.Visible = true;
                        tocaStart = true;
                    }
                    else if (gpadPrincipal.Buttons.Back == ButtonState.Pressed)
                    {
                        this.IniciarJuego();
                    }
                }
            }
            else if(edo == Estado.creditos)
            {
                if (tuCo.Count > 0)
                {
                    if (tuCo[0].State == TouchLocationState.Released)
                    {//Si ha tocado la pantalla
                     //Codigo para botones
                        Vector2 toqPos = new Vector2(tuCo[0].Position.X / scaleX, tuCo[0].Position.Y / scaleY);
                        if (btnSalirCreditos.Contiene(toqPos))
                        {
                            Creditos(true);
                        }
                    }
                }
                if(kbs.IsKeyDown(Keys.R))
                {
                    Creditos(true);
                }
            }//Edo = creditos
            
            this.btnSalto.ColorFondo = tocaSalto ? Color.LightBlue * 0.7f : Color.LightBlue * 0.01f;
            this.btnDisparo.ColorFondo = tocaDisparo ? Color.LightPink * 0.7f : Color.LightPink * 0.01f;

            //Para Debug mostramos número de entidades en juego
            titulo.Mensaje = "Entidades: " + Entidades.Count; 

			switch (edo)
			{//Segun el estado del juego, le da un procedimiento distinto
				case Estado.juego:
					// Dificultad only grows while the state is juego. Pause, title and game over
					// do not advance the difficulty ramp.
					Dificultad += gameTime.ElapsedGameTime.Milliseconds;
                    posEscena += velEscena;
                    //Avanzamos los edificios y eliminamos al que ya se fue de pantalla
                    Edificio borrar = null;
                    foreach(Edificio e in edificios)
                    {
                        e.Avanzar(); //avanza la entidad
                        // Only the first building found off screen is replaced per frame. The
                        // break also keeps the list from being modified during the foreach.
                        if(e.Posicion.X < Limite.Left)
                        {
                            borrar = e;
                            break;
                        }
                    }
                    //Eliminamos edificio faltante y generamos uno nuevo
                    if (borrar != null)
                    {
                        borrar.Eliminar();
                        Edificio n = new Edificio(false);
                        n.Agregar();
                        // The new building is added before the old one is removed, so the list
                        // count stays at five after each swap.
                        edificios.Add(n); //Genera nuevo edificio
                        edificios.Remove(borrar);
                    }
                    //Mientras la posición del escenario tenga un offset mayor a la posición de la siguiente plataforma
                    if (posEscena > sigPlataforma)
                    {//Se crea una nueva plataforma
                        // This takes the last element of the list. An extra lower platform added
                        // on the previous spawn can therefore become the reference for the next X.
                        Plataforma ruta = plataformas[plataformas.Count - 1];
                        // New Y is one of 300, 600, 900, 1200 or 1500. X follows the last platform
                        // in the list, not sigPlataforma, so it tracks scrolled positions.
                        Plataforma n = new Plataforma { Posicion = new Vector2(ruta.Posicion.X + 300, (Rand.Next(5) + 1) * 300) };
                        plataformas.Add(n);
                        Entidades.Add(n);

                        sigPlataforma += 300;
                        //Esto abre la posibilidad de varias capas de plataformas
                        if(n.Posicion.Y <= 600 && ruta.Posicion.Y <= 600)
                        {//El jugador podría quedarse sin caminos entonces el algoritmo hace un esfuerzo por crear un segundo camino que se mantenga sólido
                            n = new Plataforma { Posicion = new Vector2(n.Posicion.X, n.Posicion.Y + 900) };
                            plataformas.Add(n);
                            Entidades.Add(n);
                        }
                    }
                    //En caso de que una plataforma salga de pantalla, la borramos y la quitamos de la pila plataformas
                    for (int i = plataformas.Count - 1; i >= 0; i--)
                    {//Evalúa todas las plataformas activamente
                        // The loop runs backwards so the removal at index 0 happens after every
                        // other platform has already moved this frame.
                        plataformas[i].Posicion.X -= velEscena;
                        //Si está una plataforma fuera de posición, la quita (en realidad la busca, para que al final se elimine la indicada)
                        if(i == 0 && plataformas[i].Posicion.X < Limite.Left)
                        {
                            Entidades.Remove(plataformas[i]);
                            plataformas.Remove(plataformas[i]);
                        }
                    }
                    //Agregamos un enemigo si toca
                    contEnemigo += gameTime.ElapsedGameTime.Milliseconds;
                    // Spawn gate: after 100 s of play Dificultad is 100000, so the threshold drops
                    // from 8000 to 7990 ms. The ramp is slow, and it never goes negative within
                    // any practical session.
                    if(contEnemigo >= (lapsoEnemigo - (Dificultad/10000)))//Esto crea una rampa de aceleración para incrementar la proporción de 
                    {//enemigos en pantalla, y en caso de que el jugador se duerma, el juego avance más hacia dificultad
                        AgregaEnemigo(this.heroe);
                    }
                    
                    //Agregamos más picos si toca el juego
                    if (posEscena > sigPico)
                    {//Se crea un nuevo pico
                        // Screen X for the new spike: Dimensiones.X minus how far the scene has
                        // advanced past this spike's slot. With X=800, posEscena=810 and
                        // sigPico=800, the spike appears at 790.
                        Pico n = new Pico { Posicion = new Vector2(Dimensiones.X - posEscena + sigPico, Suelo) };
                        AgregarEntidad(n);
                        sigPico += 150;
                    }
                    this.DesvanecerMusica(); //Sección de baja intensidad de musica si el juego disminuye velocidad

					break;
                case Estado.gameOver:
                    this.DesvanecerMusica();
                    if (txtNuevoRecord.Visible)
                    {
                        // The colour flips every ninth frame, about 0.3 s at 30 FPS.
                        if (++contNuevoRecord > 8)
                        {
                            //Titilea el anuncio
                            if (txtNuevoRecord.ColorLetra == Color.White)
                            {
                                //titilea a rojo
                                txtNuevoRecord.ColorLetra = Color.Red;
                                this.txtScore.ColorLetra = Color.Red;
                            }
                            else
                            {
                                //titilea a blanco
                                txtNuevoRecord.ColorLetra = Color.White;
                                this.txtScore.ColorLetra = Color.White;
                            }
                            contNuevoRecord = 0;
                        }
                    }
                    break;
				default:
					break;
			}
            //Codigo universal que actualiza todas las entidades de texto y del juego
			for (int i = Textos.Count - 1; i >= 0; i--)
				Textos[i].Update(gameTime);
            
			// Iterating backwards lets entities add or remove themselves during Update without
			// skipping elements.
			for (int i = Entidades.Count - 1; i >= 0; i--) {
                // In pause, only entities marked non-pausable keep updating.
                if (edo != Estado.pausa || (!Entidades[i].Pausable))
                {//En el estado de pausa, las entidades que se pausan no se actualizan.
                    Entidades[i].Update(gameTime);
                }
            }
                
			base.Update(gameTime);
		}//Fin Update

        //Esta función debe de contener lo necesario para representar una pausa total en el juego
        public void PonerPausa()
        {
            // Only gameplay can be paused. Calls in other states do nothing.
            if(edo == Estado.juego)
            {
                edo = Estado.pausa;
                sonidos.Reproducir("seleccion", 1f);
                //Pone la musica en PAUSA para reanudar para donde se quedó
                if (MediaPlayer.State != MediaState.Paused)
                {
                    MediaPlayer.Pause();
                }
                textoGameOver.Visible = true;
                this.JugarOtravez.Visible = true;
                this.btnReiniciar.Visible = true;
                this.btnSonido.Visible = true;
                this.btnPausa.Visible = false;
                // Marks Start as held so the same press does not resume immediately in the pausa
                // state.
                tocaStart = true;
            }
            
        }

        //Baja gradualmente el volumen de la música cuando el escenario se detiene
        private void DesvanecerMusica()
        {
            //Solamente en caso de que sea reproducida musica, entonces entra en la operación siguiente
            if(sonidos.HaySonido && Instancia.velEscena == 0 && MediaPlayer.Volume > 0)
            {
                // Each step lowers volume by 0.001. From 0.1 that takes about 100 frames, roughly
                // 3.3 s, before Stop.
                if (MediaPlayer.Volume - 0.001f < 0)
                {
                    MediaPlayer.Stop(); //Detiene completamente la musica
                }
                else
                {
                    MediaPlayer.Volume -= 0.001f; //Reduce el volumen la musica.
                }
            }
        }
        private void Creditos(bool MostrarFalse_SalirTrue)
        {
            //Carga y muestra los creditos del juego:
            if (MostrarFalse_SalirTrue == false)
            {
                //Muestra los creditos: quita el botón de jugar, quita el botón de record
                //Desactiva la visibilidad del texto de Minibot Run y muestra el nuevo texto
                textoGameOver.Visible = false;
                this.JugarOtravez.Visible = false;
                this.btnCreditos.Visible = false;
                txtHiScore.Visible = false;
                this.btnSonido.Visible = false;
                txtCreditos.Visible = true;
                //Pone en modo visible el otro botón
                this.btnSalirCreditos.Visible = true;
                edo = Estado.creditos;
            }
            else
            {
                textoGameOver.Visible = true;
                this.JugarOtravez.Visible = true;
                this.btnCreditos.Visible = true;
                this.txtHiScore.Visible = hiScore > 0;
                this.btnSonido.Visible = true;
                txtCreditos.Visible = false;
                this.btnSalirCreditos.Visible = false;
                edo = Estado.titulo;
            }
                
        }
        private void alternarSonido(bool Activo)
        {
            if (Activo)
            {
                sonidos.HaySonido = true;
                sonidos.Reproducir("acelera", 0.5f);
                this.btnSonido.CambiaTexto("Sonido: Sí");
                // The current hiScore is rewritten along with the flag so the file keeps both
                // fields in its "S/N + score" format.
                GuardaDatos("S" + hiScore.ToString());
            }
            else
            {
                sonidos.HaySonido = false;
                this.btnSonido.CambiaTexto("Sonido: No");
                GuardaDatos("N" + hiScore.ToString());
            }
        }
		//Dibuja el videojuego (no son actualizaciones)
        protected override void Draw(GameTime gameTime) {
			GraphicsDevice.Clear(ColorFondo);
            //Aqui ponemos lo que se dibuja
            Lienzo.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, scale);

            //Dibuja todos los textos y entidades que de costumbre hay en el videojuego
			foreach (Texto t in Textos)
				t.Draw(gameTime);
			foreach (Entidad e in Entidades)
				e.Draw(gameTime);

            //Dibuja los botones del video juego
            foreach (Boton b in Botones)
                b.Draw(gameTime);
            
            //Barra que cubre al videojuego de los botones.
            Lienzo.Draw(Texturas.Pixel, AreaBotones, null, Color.Black, 0,
                Vector2.Zero, SpriteEffects.None, 0.9f);

            Lienzo.End();
			base.Draw(gameTime);
        }
    }
}
