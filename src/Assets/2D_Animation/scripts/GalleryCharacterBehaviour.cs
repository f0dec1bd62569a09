// =================================================================================================
/// @file	Assets/2D_Animation/scripts/GalleryCharacterBehaviour.cs
/// @brief	スパインキャラクターをGallery用コントローラーから受け取った
///			アニメーションに切り替えるスクリプト
// =================================================================================================
using UnityEngine;

using Spine.Unity;


/// @class	GalleryCharacterBehaviour
/// @brief	スパインキャラクターをGallery用コントローラーから受け取った
///			アニメーションに切り替えるスクリプト
public class GalleryCharacterBehaviour : MonoBehaviour
{
    // ==shared member=========================================
	private SkeletonAnimation _skeletonAnimation;

    // ==displayed.method======================================

	/// @brief	初期化（一度だけ実行される）
	void Start()
	{
		_skeletonAnimation = GetComponent<SkeletonAnimation>();
		SingletonMonoBehaviour<GalleryManager>.instance.AnimationChangedHandler += OnAnimationChanged;
	}

	/// @brief	更新処理（毎フレーム実行）
	void Update()
	{
	}

	/// @brief	消滅時に実行される。
	void OnDestroy()
	{
		if(SingletonMonoBehaviour<GalleryManager>.instance != null)
		{
			SingletonMonoBehaviour<GalleryManager>.instance.AnimationChangedHandler -= OnAnimationChanged;
		}
	}

    
    // ==private method========================================

	/// @brief  アニメーション更新ハンドラー
	///
	/// @param[in] animation アニメーション名
	void OnAnimationChanged(string animation)
	{
		_skeletonAnimation.state.SetAnimation(1, animation, true);
	}

} //GalleryCharacterBehaviour
