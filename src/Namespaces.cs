// Namespaces the scripts import that hold none of the game's types here.
namespace Assets.Scripts.Analytics
{
}

namespace Assets.Scripts.Storage
{
}

namespace Assets.Scripts.Tools.Log
{
}

namespace Assets.Scripts.Multiplayer
{
}
