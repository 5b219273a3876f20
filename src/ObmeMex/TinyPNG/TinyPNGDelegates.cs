/*
 * Declares two callbacks: one with no arguments and one that receives a TinyPngThread.
 */
namespace ObmeMex.TinyPNG
{
    public delegate void TinyPNGCallback();

    public delegate void TinyPNGThreadCallback(TinyPngThread thread);
}
