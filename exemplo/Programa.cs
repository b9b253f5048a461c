using System;
using System.Globalization;
using System.Linq;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Quametra.Exemplo
{
    /// <summary>
    /// Does the engine's part: starts in the title scene, runs frames and takes the player's keys as
    /// typed lines, then prints what the screen would show. An argument seeds Random.
    /// </summary>
    public static class Programa
    {
        public static void Main(string[] args)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            if (args.Length > 0)
                UnityEngine.Random.InitState(int.Parse(args[0]));
            Cenas.Registrar();
            SceneManager.LoadScene(Cenas.Titulo);
            Console.WriteLine(Tela());
            string linha;
            while ((linha = Console.ReadLine()) != null)
            {
                if (!Executar(linha))
                    Console.WriteLine("Não entendi: " + linha);
                Console.WriteLine(Tela());
            }
        }

        /// <summary>
        /// A key and how many frames to hold it (one by default), "esperar N" for N frames with no
        /// key, or "clicar" for the title's button. False when the line is not understood.
        /// </summary>
        public static bool Executar(string linha)
        {
            string[] partes = linha.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int quadros = 1;
            if (partes.Length == 0 || partes.Length > 2 || partes.Length == 2 && (!int.TryParse(partes[1], out quadros) || quadros < 0))
                return false;
            if (partes[0] == "clicar" && partes.Length == 1)
            {
                LoadScene botao = UnityEngine.Object.FindObjectsOfType<LoadScene>().FirstOrDefault();
                if (botao == null)
                    Console.WriteLine("Não há botão nesta tela.");
                else
                    botao.loadScene();
                return true;
            }
            if (partes[0] == "esperar" && partes.Length == 2)
            {
                Quadros(quadros);
                return true;
            }
            string tecla = Enum.GetNames(typeof(KeyCode)).FirstOrDefault(n => n.ToLowerInvariant() == partes[0]);
            if (tecla == null)
                return false;
            Input.Hold(Enum.Parse<KeyCode>(tecla));
            Quadros(quadros);
            Input.Release(Enum.Parse<KeyCode>(tecla));
            return true;
        }

        static void Quadros(int quantos)
        {
            for (int i = 0; i < quantos; i++)
                Engine.RunFrame();
        }

        /// <summary>
        /// What the screen shows: time and scene; camera and fade; the hero; the rooms and the boss;
        /// each enemy within the camera's room.
        /// </summary>
        public static string Tela()
        {
            string tela = $"t={Time.time:0.00}s {SceneManager.GetActiveScene().name}";
            var templates = GameObject.FindGameObjectWithTag("Rooms")?.GetComponent<RoomTemplates>();
            if (templates == null)
                return tela + (UnityEngine.Object.FindObjectsOfType<LoadScene>().Any() ? " | botão Jogar (clicar)" : "");
            Vector3 camera = Camera.main.transform.position;
            EnemyController[] inimigos = UnityEngine.Object.FindObjectsOfType<EnemyController>();
            EnemyController chefe = inimigos.FirstOrDefault(i => i.transform.parent.name == templates.boss.name + "(Clone)");
            PlayerController heroi = PlayerController.Instance;
            tela += $" | câmera {Posicao(camera)} fade {FadeImage.Instance.GetComponent<Image>().color.a:0.00}"
                + $" | salas {templates.rooms.Count}, chefe {(chefe == null ? "não está" : Posicao(chefe.transform.position))}"
                + $"\nherói {Posicao(heroi.transform.position)} vida {heroi.caracteristica.VidaSlider.value}/{heroi.caracteristica.VidaSlider.maxValue}"
                + Animacao(heroi) + Animacao(heroi.transform.parent) + (heroi.pesca.pescando ? " pescando" : "") + $" som {heroi.GetComponent<AudioSource>().clip?.name ?? "-"}";
            foreach (EnemyController inimigo in inimigos.Where(i => Math.Abs(i.transform.position.x - camera.x) <= 6 && Math.Abs(i.transform.position.y - camera.y) <= 6))
                tela += $"\n  {inimigo.name} {Posicao(inimigo.transform.position)} vida {inimigo._caractesristicas.Vida}" + Animacao(inimigo) + Animacao(inimigo.transform.parent) + $" som {inimigo.GetComponent<AudioSource>().clip?.name ?? "-"}";
            return tela;
        }

        static string Animacao(Component corpo)
        {
            string parametros = corpo.GetComponent<Animator>().TakeParameters();
            return (parametros == "" ? "" : " [" + parametros + "]") + (corpo.GetComponent<SpriteRenderer>()?.enabled == false ? " oculto" : "");
        }

        static string Posicao(Vector3 p) => $"({p.x:0.00}, {p.y:0.00})";
    }
}
