/*
 * Three ordered stages, INIT, WHILE and FINISH, valued 0 to 2.
 */
namespace Quametra.Player
{
    public enum PescaPlayer
    {
        INIT,
        WHILE,
        FINISH,
    }
}
