/*
 * Signature for handlers receiving a sender and an ExecFunctionEventArgs payload.
 */
namespace Glass
{
    public delegate void ExecFunctionEventHandler(object sender, ExecFunctionEventArgs e);
}
