/*
 * Declares the interfaces through which Spine Unity components expose their skeleton, skeleton
 * data asset, renderer or animation state, and the delegates for mesh-buffer and bone-update
 * callbacks.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface IHasSkeletonComponent {
		ISkeletonComponent SkeletonComponent { get; }
	}

	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}

	/// <summary>
	/// Passed by value to MeshGeneratorDelegate, but the array fields are references, so handlers
	/// share the same buffers.
	/// </summary>
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);

	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

	public interface IHasSkeletonDataAsset {
		SkeletonDataAsset SkeletonDataAsset { get; }
	}

	public interface IHasSkeletonRenderer {
		SkeletonRenderer SkeletonRenderer { get; }
	}

	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		Skeleton Skeleton { get; }
	}

	/// <summary>
	/// Signature shared by the UpdateLocal, UpdateWorld and UpdateComplete events; it receives the
	/// animation that raised the event.
	/// </summary>
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
