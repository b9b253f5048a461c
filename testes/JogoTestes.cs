using System;
using System.Collections.Generic;
using System.Linq;
using Quametra;
using Quametra.Enemy;
using Quametra.Exemplo;
using Quametra.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quametra.Testes
{
    /// <summary>
    /// Each test plays the example's game scene by its typed lines, as the player does.
    /// </summary>
    public class JogoTestes
    {
        static PlayerController Heroi => PlayerController.Instance;
        /// <summary>
        /// Looked up by tag on every access, so after a reload it returns the new scene's templates
        /// rather than a destroyed one.
        /// </summary>
        static RoomTemplates Templates => GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomTemplates>();
        static Vector3 Camara => Camera.main.transform.position;

        // Seed 1 puts Slimes (pushable, they push back) in the entry room; seed 4 Skeletons.
        static void Jogar(int semente, params string[] linhas)
        {
            // The seed is set before the scene loads so dungeon generation and enemy placement
            // repeat exactly; the seed-specific positions below depend on it.
            UnityEngine.Random.InitState(semente);
            Cenas.Registrar();
            SceneManager.LoadScene(Cenas.Titulo);
            // Clicking leaves the title for the game scene; the 10 frames let the spawners start
            // before the test's own lines run.
            Executar("clicar", "esperar 10");
            Executar(linhas);
        }

        static void Executar(params string[] linhas)
        {
            foreach (string linha in linhas)
                Assert.True(Programa.Executar(linha), linha);
        }

        static void Ate(Func<bool> condicao)
        {
            // Gives up after 1000 frames (20 s of game time); the condition is checked once more
            // after the loop so a timeout fails the assert rather than hanging.
            for (int i = 0; i < 1000 && !condicao(); i++)
                Engine.RunFrame();
            Assert.True(condicao());
        }

        /// <summary>
        /// Distance is measured in 2D, ignoring z, so enemies match by map position only.
        /// </summary>
        static EnemyController[] Inimigos(float x, float y, float raio) => UnityEngine.Object.FindObjectsOfType<EnemyController>().Where(e => Vector2.Distance(e.transform.position, new Vector2(x, y)) < raio).ToArray();

        /// <summary>
        /// The message prints the actual coordinates, since the tolerance of 0.01 hides them
        /// otherwise.
        /// </summary>
        static void Perto(float x, float y, Vector3 real) => Assert.True(Vector2.Distance(new Vector2(x, y), real) < 0.01f, $"({real.x}, {real.y})");

        static int Parametro(string nome) => Heroi.GetComponent<Animator>().GetInteger(nome);

        [Fact]
        public void FadeVaiAoPretoEmDoisSegundosChamaOCallbackUmaVezEVolta()
        {
            Jogar(1);
            Image imagem = FadeImage.Instance.GetComponent<Image>();
            int chamadas = 0;
            // Fading over 2 s at 0.02 s a frame takes 100 frames, so after 50 the alpha should sit
            // at half.
            FadeImage.Instance._fade(2, true, () => chamadas++);
            Executar("esperar 50");
            Assert.Equal(0.5f, imagem.color.a, 2);
            Assert.Equal(0, chamadas);
            Executar("esperar 50");
            Assert.Equal(1f, imagem.color.a);
            Assert.Equal(1, chamadas);
            // Extra frames after completion check the callback fires once, not on every frame at
            // full black.
            Executar("esperar 10");
            Assert.Equal(1, chamadas);
            FadeImage.Instance._fade(2, false);
            Executar("esperar 100");
            Assert.Equal(0f, imagem.color.a);
        }

        [Fact]
        public void OBotaoDoTituloAbreOJogoQueGeraAsSalasEPoeOChefeNaUltima()
        {
            // Loads without Jogar, so no seed is set and only properties that hold for any dungeon
            // are checked.
            Cenas.Registrar();
            SceneManager.LoadScene(Cenas.Titulo);
            Executar("clicar");
            Assert.Equal(Cenas.Jogo, SceneManager.GetActiveScene().name);
            // Converts the generation wait from seconds to frames, plus 20 frames of margin.
            Executar($"esperar {Templates.waitTime / 0.02f + 20}");
            Perto(0, 0, Heroi.transform.position);
            Assert.True(Templates.rooms.Count >= 5);
            // Single also proves there is exactly one boss among enemies within 100 units of the
            // origin.
            EnemyController chefe = Inimigos(0, 0, 100).Single(e => e.transform.parent.name == "Chefe(Clone)");
            Assert.Equal((Vector2)Templates.rooms.Last().transform.position, (Vector2)chefe.transform.position);
        }

        [Fact]
        public void AsSalasSeLigamNosDoisSentidosEOsSpawnersQueSeEncontramDeixamUmaSalaFechada()
        {
            Jogar(1, "esperar 200");
            // Maps each direction slot to the opposite one (0↔2, 1↔3), so a room's neighbour in
            // slot i must point back in slot oposta[i].
            int[] oposta = { 2, 3, 0, 1 };
            foreach (GameObject sala in Templates.rooms)
            {
                GameObject[] vizinhas = sala.GetComponent<MoveRoom>().SalasVizinhas;
                for (int i = 0; i < 4; i++)
                    if (vizinhas[i] != null)
                        Assert.Same(sala, vizinhas[i].GetComponent<MoveRoom>().SalasVizinhas[oposta[i]]);
            }
            Assert.Equal(4, Templates.rooms[0].GetComponent<MoveRoom>().SalasVizinhas.Count(v => v != null));
            // Only one room may sit at the origin, so spawners meeting there did not stack a
            // duplicate.
            Assert.Single(Templates.rooms, s => Vector2.Distance(s.transform.position, new Vector2(0, 0)) < 1);
            GameObject fechada = Assert.Single(Templates.rooms, s => s.name == "SalaFechada(Clone)");
            Assert.Equal(new Vector2(12, 12), (Vector2)fechada.transform.position);
        }

        [Fact]
        public void APortaAbertaLevaAoVizinhoSemDevolverOHeroiEEleVoltaPorEla()
        {
            // Walking speed is 0.06 units a frame; after 61 frames the hero is at the right door,
            // and 50 frames later the fade is halfway.
            Jogar(4, "D 61", "esperar 50");
            Assert.True(Heroi.esperarPassagemSala);
            Assert.Equal(0.5f, FadeImage.Instance.GetComponent<Image>().color.a, 1);
            Executar("esperar 55");
            // The hero lands 4.5 units left of the neighbour's centre at x 12, mirroring the 4.5
            // he returns to in the first room.
            Perto(7.5f, 0, Heroi.transform.position);
            Assert.Equal(new Vector3(12, 0, -10), Camara);
            // Stepping 10 frames left and back from the landing spot must not trigger the door he
            // just came through.
            Executar("esperar 100", "A 10", "D 10", "esperar 110");
            Assert.Equal(new Vector3(12, 0, -10), Camara);
            Executar("A 30", "D 20", "esperar 110");
            Perto(4.5f, 0, Heroi.transform.position);
            Assert.Equal(new Vector3(0, 0, -10), Camara);
        }

        [Fact]
        public void APortaSemVizinhoNaoFazNada()
        {
            Jogar(4, "esperar 200");
            // Moving the hero does not move the camera, so it still shows the first room while he
            // stands by the far door of the room at x 12.
            Heroi.transform.position = new Vector3(15, 0, 0);
            Executar("D 30", "esperar 110");
            Assert.False(Heroi.esperarPassagemSala);
            Assert.Equal(new Vector3(0, 0, -10), Camara);
            // Nothing blocks him: 15 + 30 × 0.06 = 16.8, with no transition started.
            Assert.Equal(16.8f, Heroi.transform.position.x, 2);
        }

        [Fact]
        public void APortaTocadaAntesDeOVizinhoSeLigarAbreDepois()
        {
            UnityEngine.Random.InitState(4);
            Cenas.Registrar();
            SceneManager.LoadScene(Cenas.Titulo);
            Executar("clicar");
            // Placed straight after the click, with none of the frames Jogar waits, so he reaches
            // the door while the rooms are still being generated.
            Heroi.transform.position = new Vector3(4.5f, 0, 0);
            Executar("esperar 1", "A 20", "esperar 10", "D 20", "esperar 110");
            Perto(7.5f, 0, Heroi.transform.position);
        }

        [Fact]
        public void RRecarregaACenaComUmaNovaMasmorra()
        {
            Jogar(4, "esperar 200");
            RoomTemplates antes = Templates;
            Executar("R");
            Assert.NotSame(antes, Templates);
            // Unity's overloaded equality reports a destroyed object as null even though the
            // reference itself is still held.
            Assert.True(antes == null);
            // Right after the reload generation has not yet run, so the new list starts empty and
            // fills within 20 frames.
            Assert.Empty(Templates.rooms);
            Executar("esperar 20");
            Assert.True(Templates.rooms.Count >= 5);
        }

        [Fact]
        public void OHeroiAndaComWasdESetasEParaSemTecla()
        {
            Jogar(4, "D 10");
            // 10 frames at 0.06 units each give 0.6.
            Assert.Equal(0.6f, Heroi.transform.position.x, 3);
            Assert.Equal(2, Parametro("caminhar"));
            Executar("esperar 1");
            // Releasing the key stops him on the very next frame, with no sliding.
            Assert.Equal(0, Heroi.GetComponent<Rigidbody2D>().velocity.x);
            Assert.Equal(0, Parametro("caminhar"));
            Executar("UpArrow 10");
            Perto(0.6f, 0.6f, Heroi.transform.position);
            Assert.Equal(1, Parametro("caminhar"));
        }

        [Fact]
        public void OAtaqueFereOsInimigosDaAreaUmaVezPorGolpeEMataAZero()
        {
            // The swing starts even with nobody in range.
            Jogar(4, "J");
            Assert.Equal(2, Parametro("atacar"));
            Executar("esperar 30", "D 30", "W 40");
            Ate(() => Heroi.ataque._enemys.Count == 2);
            EnemyController[] perto = Heroi.ataque._enemys.ToArray();
            // J and K in the same frame count as one swing, so each enemy in the area loses
            // exactly one point.
            Executar("J", "K");
            Assert.All(perto, e => Assert.Equal(1, e._caractesristicas.Vida));
            // After 25 frames the next swing lands and takes both to zero.
            Executar("esperar 25", "J");
            Assert.All(perto, e => Assert.True(e._caractesristicas.Morto));
            Vector2 corpo = perto[0].transform.position;
            Executar("esperar 100");
            // The body stays where it fell while the death animation value stays positive.
            Assert.Equal(corpo, (Vector2)perto[0].transform.position);
            Assert.True(perto[0].GetComponent<Animator>().GetInteger("morto") > 0);
        }

        [Fact]
        public void OInimigoQuePodeSerEmpurradoRecuaParaOndeOHeroiOlha()
        {
            Jogar(1);
            // With seed 1 this spot puts exactly one Slime inside the hero's attack area.
            Heroi.transform.position = new Vector3(-3.5f, -1, 0);
            Ate(() => Heroi.ataque._enemys.Count == 1);
            EnemyController slime = Heroi.ataque._enemys[0];
            float x = slime.transform.position.x;
            Executar("J", "esperar 10");
            // A push moves it more than 0.8 units along +x within 10 frames.
            Assert.True(slime.transform.position.x > x + 0.8f);
        }

        /// <summary>
        /// Puts the hero 2.5 units below the Skeleton of the room to the right, and waits until it
        /// has walked up to him and he is in its attack area.
        /// </summary>
        static EnemyController EsqueletoAoAlcance()
        {
            Jogar(4, "esperar 200");
            // The radius of 0.1 picks the one Skeleton spawned exactly at (15.5, 3.5).
            EnemyController esqueleto = Inimigos(15.5f, 3.5f, 0.1f).Single();
            Heroi.transform.position = new Vector3(15.5f, 1, 0);
            Ate(() => esqueleto._ataque.PlayerAreaAtaque);
            return esqueleto;
        }

        [Fact]
        public void OInimigoPersegueParaNaAreaAtacaAposODelayEDepoisEspera()
        {
            EnemyController esqueleto = EsqueletoAoAlcance();
            Vector2 parado = esqueleto.transform.position;
            // A y below 3.5 shows it walked down toward the hero before stopping.
            Assert.True(parado.y < 3.5f);
            Executar("esperar 14");
            // The hit lands between 14 and 16 frames after he enters the area (0.28 to 0.32 s) and
            // costs 2 life, with the slider following.
            Assert.Equal(10, Heroi.caracteristica.Vida);
            Executar("esperar 2");
            Assert.Equal(8, Heroi.caracteristica.Vida);
            Assert.Equal(8, Heroi.caracteristica.VidaSlider.value);
            Executar("esperar 70");
            // For the next 70 frames there is no second hit, and the Skeleton does not move.
            Assert.Equal(8, Heroi.caracteristica.Vida);
            Assert.Equal(parado, (Vector2)esqueleto.transform.position);
        }

        [Fact]
        public void QuemSaiDaAreaDuranteODelayNaoLevaOGolpe()
        {
            EsqueletoAoAlcance();
            // 10 frames down move him 0.6 units, out of the area before the delay ends.
            Executar("S 10", "esperar 10");
            Assert.Equal(10, Heroi.caracteristica.Vida);
        }

        [Fact]
        public void OInimigoMortoDuranteODelayNaoAtaca()
        {
            // The first J starts a swing; after 86 more frames the second kills the Skeleton while
            // its own attack is still pending.
            Jogar(4, "A 30", "S 30", "esperar 30", "J", "esperar 86", "J", "esperar 30");
            EnemyController esqueleto = Inimigos(-2.8f, -2.76f, 0.1f).Single();
            Assert.True(esqueleto._caractesristicas.Morto);
            // 8 means he took one earlier hit but not the pending one.
            Assert.Equal(8, Heroi.caracteristica.Vida);
            Assert.Equal(0, esqueleto.GetComponent<Animator>().GetInteger("atacar"));
        }

        [Fact]
        public void OGolpeQueEmpurraMoveOHeroi()
        {
            Jogar(1, "D 30", "W 40");
            Ate(() => Heroi.caracteristica.Vida < 10);
            Executar("esperar 20");
            // Without a push he would remain at (1.8, 2.4), that is 30 and 40 frames of 0.06 units
            // from the origin; the hit moves him more than 0.9 away.
            Assert.True(Vector2.Distance(Heroi.transform.position, new Vector2(1.8f, 2.4f)) > 0.9f);
        }

        [Fact]
        public void AZeroOHeroiMorreNaoAndaMaisEOsInimigosParam()
        {
            Jogar(4, "D 30", "W 40");
            Ate(() => Heroi.caracteristica.Morto);
            Assert.Equal(0, Heroi.caracteristica.VidaSlider.value);
            Assert.Equal(1, Parametro("morto"));
            Vector2 heroi = Heroi.transform.position;
            Vector2[] inimigos = Inimigos(0, 0, 6).Select(e => (Vector2)e.transform.position).ToArray();
            // After death, input neither moves him nor starts a swing.
            Executar("esperar 100", "D 20", "J");
            Assert.Equal(heroi, (Vector2)Heroi.transform.position);
            Assert.Equal(0, Parametro("atacar"));
            // Compared in order, so FindObjectsOfType must list them the same way both times.
            Assert.Equal(inimigos, Inimigos(0, 0, 6).Select(e => (Vector2)e.transform.position));
        }

        [Fact]
        public void OBuracoMataEEscondeOInimigoAtraidoEOHeroi()
        {
            // 58 frames down and 10 left put the hero by the hole that the Skeleton near (-1.8,
            // -3.5) falls into while chasing him.
            Jogar(4, "S 58", "A 10", "esperar 50");
            EnemyController caido = Inimigos(-1.8f, -3.5f, 1).Single();
            Assert.True(caido._caractesristicas.Morto);
            // The body stays visible for a while before sprite and collider are turned off.
            Assert.True(caido.GetComponent<SpriteRenderer>().enabled);
            Executar("esperar 50");
            Assert.False(caido.GetComponent<SpriteRenderer>().enabled);
            Assert.False(caido.GetComponent<BoxCollider2D>().enabled);
            Executar("A 10");
            Assert.True(Heroi.caracteristica.Morto);
            Executar("esperar 50");
            Assert.False(Heroi.GetComponent<SpriteRenderer>().enabled);
        }

        static void LancarNoLago()
        {
            // Space at the start does nothing away from the lake; 50 frames right and down then
            // reach (3, -3) at its edge.
            Jogar(4, "Space", "D 50", "S 50");
            Assert.False(Heroi.pesca.pescando);
            Executar("Space", "D 10");
            Assert.True(Heroi.pesca.pescando);
            // Walking is ignored while fishing, so D 10 leaves him in place.
            Perto(3, -3, Heroi.transform.position);
            Assert.Equal(3, Parametro("fish-start"));
            Ate(() => Parametro("fish-start") == 0);
        }

        [Fact]
        public void EspacoNaJanelaFisgaOPeixeEAPescaAcaba()
        {
            LancarNoLago();
            Executar("Space", "esperar 100");
            Assert.Contains("fish-get", Heroi.GetComponent<Animator>().TakeParameters());
            Assert.True(Heroi.pesca.pescando);
            Executar("esperar 100");
            Assert.False(Heroi.pesca.pescando);
            Executar("W 10");
            // Once fishing ends he can walk again: -3 + 10 × 0.06 = -2.4.
            Assert.Equal(-2.4f, Heroi.transform.position.y, 3);
        }

        [Fact]
        public void AJanelaPerdidaLancaDeNovo()
        {
            LancarNoLago();
            // Waiting past the bite window without Space casts the line again instead of ending
            // the fishing.
            Executar("esperar 110");
            Assert.True(Heroi.pesca.pescando);
            Assert.Equal(3, Parametro("fish-start"));
        }

        [Fact]
        public void PCancelaAPescaAteOHeroiSairDoLago()
        {
            LancarNoLago();
            // After P, Space at the same spot does not cast again, even 300 frames later.
            Executar("P", "Space", "esperar 300", "Space");
            Assert.False(Heroi.pesca.pescando);
            // Cancelling stops the player's coroutines; his sounds must still play after it.
            Heroi.GetComponent<AudioSource>().clip = null;
            // 20 frames up then 20 down bring him back to (3, -3), and leaving the lake once lets
            // Space cast again.
            Executar("W 20", "S 20", "Space");
            Assert.True(Heroi.pesca.pescando);
            Assert.NotNull(Heroi.GetComponent<AudioSource>().clip);
        }

        [Fact]
        public void BTocaADorSemPerderVida()
        {
            Jogar(4, "B");
            // The hurt animation runs on the parent's Animator, not the hero's.
            Assert.Equal("dano", Heroi.transform.parent.GetComponent<Animator>().TakeParameters());
            Assert.Equal(10, Heroi.caracteristica.Vida);
        }

        [Fact]
        public void CadaSomSaiAoAcasoDeTodaALista()
        {
            Jogar(4);
            var tocados = new List<string>();
            // Clip names are sampled once per frame over 300 frames (6 s), long enough to hear
            // every footstep variant.
            for (int i = 0; i < 300; i++)
            {
                Executar("esperar 1");
                tocados.Add(Heroi.GetComponent<AudioSource>().clip.name);
            }
            Assert.Contains("passo-1", tocados);
            Assert.Contains("passo-2", tocados);
            // One clip at a time: the next is chosen only once the last (0.3 s or more) has ended.
            int[] trocas = Enumerable.Range(1, tocados.Count - 1).Where(i => tocados[i] != tocados[i - 1]).ToArray();
            // 15 frames is 0.3 s, the shortest clip length allowed between two changes.
            Assert.All(trocas.Zip(trocas.Skip(1)), t => Assert.True(t.Second - t.First >= 15));
        }
    }
}
