/*
 * The direction of data at the current punch-through step, as set by the helper's step methods.
 */
namespace WebSockets.Common.Punchthrough
{
    public enum enumPunchthroughInformationDirection
    {
        unknown = 0,
        clientToRouter = 1,
        routerToClient = 2,
        hostToRouter = 3,
        routerToHost = 4,
        routerToClients = 5

    }
}
