// =================================================================================================
/// @file Assets/2D_Animation/scripts/GalleryUIManager.cs
/// @brief 再生中のアニメーション名をテキストに表示する
// =================================================================================================
using UnityEngine;
using UnityEngine.UI;

/// @class	GalleryUIManager
/// @brief	再生中のアニメーション名をテキストに表示する
public class GalleryUIManager : MonoBehaviour 
{
	// ==displayed============================================
	public Text AnimationTypeText;

    // ==displayed.method======================================

	/// @brief	初期化（一度だけ実行される）
	void Start()
	{
		SingletonMonoBehaviour<GalleryManager>.instance.AnimationChangedHandler += OnAnimationChanged;
	}

	/// @brief	更新処理（毎フレーム実行）
	void Update()
	{
	}

    // ==private method========================================

    /// @brief  アニメーション更新ハンドラー
	///
	/// @param[in] animation アニメーション名
	void OnAnimationChanged( string animation )
	{
		if(AnimationTypeText != null)
		{
			AnimationTypeText.text = animation;
		}
	}
}
