// Stand-in for the Spine runtime's SkeletonAnimation, which no registry serves: its loop flag alone.
namespace Spine.Unity {

	public class SkeletonAnimation : UnityEngine.MonoBehaviour {
		public bool loop;
	}
}
