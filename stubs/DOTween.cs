// Stand-in for DOTween (DG.Tweening): the game's files name its namespace and call nothing in it.
namespace DG.Tweening {
}
