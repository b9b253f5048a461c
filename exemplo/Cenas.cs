using System.Collections.Generic;
using System.Reflection;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Quametra.Exemplo
{
    /// <summary>
    /// The title and game scenes, built in code from the game's own scripts with their inspector
    /// values, and registered by name (the build settings). Art and sound are blank placeholders:
    /// clips with a name and a length. Rooms are 12 units apart; doors lie 4.5 from a room's centre,
    /// so the doors of two rooms are 3 units apart.
    /// </summary>
    public static class Cenas
    {
        public const string Titulo = "Titulo", Jogo = "Jogo";

        // Up, right, down, left: the order in which MoveRoom reads the doors.
        static readonly DirecaoPlayer[] Direcoes = { DirecaoPlayer.UP, DirecaoPlayer.RIGHT, DirecaoPlayer.DOWN, DirecaoPlayer.LEFT };
        static readonly Vector2[] Lados = { new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0) };
        // RoomSpawner.openingDirection 1 to 4 (needs a bottom, top, left, right door) lies up, down, right, left.
        static readonly int[] LadoDaAbertura = { 0, 2, 1, 3 };

        public static void Registrar()
        {
            SceneManager.AddScene(Titulo, () => new GameObject("BotaoJogar").AddComponent<LoadScene>().sceneName = Jogo);
            SceneManager.AddScene(Jogo, CriarJogo);
        }

        static void CriarJogo()
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);

            GameObject[] inimigos = { Engine.Prefab(CriarInimigo("Slime", 3, true, 1, true, 2)), Engine.Prefab(CriarInimigo("Esqueleto", 2, false, 2, false, 1.5f)) };
            var templates = new GameObject("Rooms") { tag = "Rooms" }.AddComponent<RoomTemplates>();
            // Each list: a dead end, and a room with one further door; the spawners of BR and LT meet
            // up and to the right of the entry, those of TL and RB down and to the left. A room built
            // above another also has a spawn point back down: over the entry room the Destroyer
            // removes it, elsewhere the spawner that built the room below stands there, spawned.
            templates.bottomRooms = new[] { Sala("SalaB", inimigos, 2), Sala("SalaBR", inimigos, 2, 3) };
            templates.topRooms = new[] { Sala("SalaT", inimigos), Sala("SalaTL", inimigos, 4) };
            templates.leftRooms = new[] { Sala("SalaL", inimigos), Sala("SalaLT", inimigos, 1) };
            templates.rightRooms = new[] { Sala("SalaR", inimigos), Sala("SalaRB", inimigos, 2) };
            templates.closedRoom = Sala("SalaFechada", inimigos);
            templates.boss = Engine.Prefab(CriarInimigo("Chefe", 10, false, 3, true, 1.5f));
            templates.rooms = new List<GameObject>();
            templates.waitTime = 3;

            GameObject entrada = CriarSala("SalaInicial", inimigos, 1, 2, 3, 4);
            Gatilho(Objeto("Destroyer", entrada, 0, 0), 2, 2).gameObject.AddComponent<Destroyer>();
            Objeto("PontoInimigo", entrada, 4.2f, 3.5f).AddComponent<SpawnEnemy>().enemys = inimigos;
            Objeto("PontoInimigo", entrada, -3.5f, -3.5f).AddComponent<SpawnEnemy>().enemys = inimigos;
            Gatilho(Objeto("Buraco", null, -1.8f, -3.5f), 1, 1).gameObject.AddComponent<CairBuraco>().tempoParamatar = 1;
            Gatilho(Objeto("Lago", null, 3, -3), 1, 1).gameObject.tag = "Pesca";

            var heroi = Objeto("Heroi", null, 0, 0);
            heroi.AddComponent<Animator>();
            var player = Objeto("Player", heroi, 0, 0);
            player.tag = "Player";
            var controle = player.AddComponent<PlayerController>();
            controle.move = new MovePlayer { Velocidade = 3 };
            controle.animacao = new AnimacaoPlayer { Ataque = Animacao("ataque", 0.4f), Caminhada = Animacao("caminhada", 0.6f), damage = Animacao("dano", 0.3f), morte = Animacao("morte", 1), startPeca = Animacao("pesca", 1) };
            controle.ataque = new AtaquePlayer { valorDano = 1 };
            controle.caracteristica = new CaractesristicaPlayer { Vida = 10, VidaSlider = new GameObject("VidaSlider").AddComponent<Slider>() };
            controle.pesca = new PescarPlayer();
            controle._audio = new AudioPlayer { caminhada = Sons("passo"), ataque = Sons("golpe"), levandoDano = Sons("dor"), morrendo = Sons("queda"), pescando = Sons("linha") };
            Corpo(player);
            player.AddComponent<AreaPesca>();
            Gatilho(Objeto("AreaAtaque", player, 0, 0), 1.6f, 1.6f).gameObject.AddComponent<PlayerAreaAtaque>();

            var tela = new GameObject("Fade");
            var imagem = tela.AddComponent<Image>();
            imagem.color = new Color(0, 0, 0, 0);
            // A private [SerializeField], set as the inspector does.
            typeof(FadeImage).GetField("imagem", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tela.AddComponent<FadeImage>(), imagem);
        }

        static GameObject Sala(string nome, GameObject[] inimigos, params int[] aberturas) => Engine.Prefab(CriarSala(nome, inimigos, aberturas));

        /// <summary>
        /// A room: child 0 holds a spawn point per opening, child 1 an enemy point, child 2 the four doors.
        /// </summary>
        static GameObject CriarSala(string nome, GameObject[] inimigos, params int[] aberturas)
        {
            var sala = Objeto(nome, null, 0, 0);
            sala.AddComponent<MoveRoom>();
            sala.AddComponent<AddRoom>();
            var pontos = Objeto("PontosDeSala", sala, 0, 0);
            foreach (int abertura in aberturas)
            {
                Vector2 lado = Lados[LadoDaAbertura[abertura - 1]];
                var ponto = Objeto("SpawnPoint", pontos, lado.x * 12, lado.y * 12);
                ponto.tag = "SpawnPoint";
                Gatilho(ponto, 1, 1);
                ponto.AddComponent<RoomSpawner>().openingDirection = abertura;
            }
            Objeto("PontoInimigo", sala, 3.5f, 3.5f).AddComponent<SpawnEnemy>().enemys = inimigos;
            var portas = Objeto("Portas", sala, 0, 0);
            for (int i = 0; i < 4; i++)
                Gatilho(Objeto("Porta" + Direcoes[i], portas, Lados[i].x * 4.5f, Lados[i].y * 4.5f), 1, 1).gameObject.AddComponent<PortRoom>().direcao = Direcoes[i];
            return sala;
        }

        static GameObject CriarInimigo(string nome, int vida, bool podeSerEmpurrado, int dano, bool empurrarPlayer, float velocidade)
        {
            var inimigo = Objeto(nome, null, 0, 0);
            inimigo.AddComponent<Animator>();
            var corpo = Objeto(nome, inimigo, 0, 0);
            corpo.tag = "Enemy";
            var controle = corpo.AddComponent<EnemyController>();
            controle._ataque = new AtaqueEnemy { valorDano = dano, delayAtaque = 0.3f, frequenciaAtaque = 1.5f, empurrarPlayer = empurrarPlayer };
            controle._animacoes = new AnimacaoEnemy { Ataque = Animacao("ataque", 0.5f), Caminhada = Animacao("caminhada", 0.6f), damage = Animacao("dano", 0.3f), morte = Animacao("morte", 1) };
            controle._move = new MoveEnemy { Velocidade = velocidade, DistanciaPerseguirPlayer = 3 };
            controle._caractesristicas = new CaractesristicaEnemy { Vida = vida, PodeSerEmpurrado = podeSerEmpurrado };
            controle._audio = new AudioEnemy { caminhada = Sons(nome + "-passo"), ataque = Sons(nome + "-golpe"), levandoDano = Sons(nome + "-dor"), morrendo = Sons(nome + "-queda") };
            Corpo(corpo);
            Gatilho(Objeto("AreaAtaque", corpo, 0, 0), 1.2f, 1.2f).gameObject.AddComponent<EnemyAreaAtaque>();
            return inimigo;
        }

        /// <summary>
        /// The parts a body carries beside its controller: animation, physics, sound, sprite, collider.
        /// </summary>
        static void Corpo(GameObject corpo)
        {
            corpo.AddComponent<Animator>();
            corpo.AddComponent<Rigidbody2D>();
            corpo.AddComponent<AudioSource>();
            corpo.AddComponent<SpriteRenderer>();
            corpo.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        }

        static GameObject Objeto(string nome, GameObject pai, float x, float y)
        {
            var objeto = new GameObject(nome);
            objeto.transform.parent = pai?.transform;
            objeto.transform.localPosition = new Vector3(x, y, 0);
            return objeto;
        }

        static BoxCollider2D Gatilho(GameObject objeto, float largura, float altura)
        {
            var colisor = objeto.AddComponent<BoxCollider2D>();
            colisor.size = new Vector2(largura, altura);
            colisor.isTrigger = true;
            return colisor;
        }

        static AnimationClip Animacao(string nome, float duracao) => new AnimationClip { name = nome, length = duracao };

        static AudioClip[] Sons(string nome) => new[] { new AudioClip { name = nome + "-1", length = 0.3f }, new AudioClip { name = nome + "-2", length = 0.4f } };
    }
}
