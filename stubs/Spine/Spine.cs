// Stand-in for the Spine runtime (skeletal animation): the types the project's Spine interface
// files name; nothing is animated or drawn.
using UnityEngine;

namespace Spine
{
    public class AnimationState { }

    public class AtlasPage { }

    public class Event { }

    public class Skeleton { }
}

namespace Spine.Unity
{
    public class MeshGenerator { }

    public class SkeletonDataAsset : ScriptableObject { }

    public class SkeletonRenderer : MonoBehaviour { }
}
