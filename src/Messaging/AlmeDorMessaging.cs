// Imported by the scenes (cGameScene, cLobbyScene, cLogoScene); nothing of it is used. It must not
// hold IMessage or Msg_* names, or those would clash with namespace Messaging.
namespace AlmeDor.Messaging
{
}
