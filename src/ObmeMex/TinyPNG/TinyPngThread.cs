/*
 * The worker that TinyPNGThreadCallback hands back when it is done. Nothing in the game starts one,
 * so it carries no members.
 */
namespace ObmeMex.TinyPNG
{
    public class TinyPngThread
    {
    }
}
