using UnityEngine;

// Descrição dos Scripts do Jogo:

// - Script responsável pela transição de salas (trocar salas).
// - Script responsável pelo efeito de pisca-pisca do player.
// - Script responsável pelo movimento e ações do player.
// - Script responsável pela geração das salas de forma procedural.
// - Script responsável para emparelhar os scripts das salas para serem verificados posteriormente.
// - Script não utilizado no final do desenvolvimento do projeto, que iria ser responsável por fazer a verificação de inimigos presentes na sala.
// - Script responsável pela transição de cenas (trocar cena).
// - Script responsável pela destruição de salas.
// - Script responsável pelas explicações de funcionalidades dos scripts.
public class README : MonoBehaviour
{
    
}
