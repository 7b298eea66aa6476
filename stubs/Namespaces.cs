// Stand-in for plug-ins whose namespaces the scripts import and never use: DOTween (DG.Tweening)
// and the store plug-in (Stores).
namespace DG.Tweening
{
}

namespace Stores
{
}
