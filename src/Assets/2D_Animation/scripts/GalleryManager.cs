// =================================================================================================
/// @file Assets/2D_Animation/scripts/GalleryManager.cs
/// @brief スパインアニメーション再生用のマネージャが親に持つスクリプト
// =================================================================================================
using UnityEngine;

/// @class GalleryManager
/// @brief スパインアニメーション再生用のマネージャが親に持つスクリプト
public class GalleryManager : SingletonMonoBehaviour<GalleryManager> 
{
	// ==displayed============================================
	public float AnimationInterval = 3f;

    // ==shared member=========================================
	private float			_timer;
	/// <summary>
	/// Points at the next name to send, not the one last sent.
	/// </summary>
	private int				_animationIndex;
	/// <summary>
	/// Names are sent in this order, wrapping back to the first after the last.
	/// </summary>
	private string[]		_animations = { "Idle", "Move", "Attack", "Damage" };

	// ==delegate==============================================

	/// @brief アニメーション更新デリゲート
	///
	/// @param[in] animation アニメション名
	public delegate void AnimationChanged( string animation );

	/// @brief アニメーション更新イベント
	public event AnimationChanged AnimationChangedHandler;

    // ==displayed.method======================================

	/// @brief 初期化（一度だけ実行される）
	void Start()
	{
		// Starting the timer at the interval makes the first Update exceed it, so the first name
		// goes out on the first frame instead of after a full interval.
		_timer = AnimationInterval;
	}

	/// @brief 更新処理（毎フレーム実行）
	void Update()
	{
		_timer += Time.deltaTime;

		// Strict comparison: with the default 3 s, a name goes out once more than 3 s have built
		// up.
		if(_timer > AnimationInterval)
		{
			string animation = _animations[_animationIndex];
			// With no subscribers the name is skipped, but the index still advances.
			if(AnimationChangedHandler != null)
			{
				AnimationChangedHandler(animation);
			}
			// Resetting to 0 drops any time past the interval.
			_timer = 0;

			_animationIndex ++;
			if(_animationIndex >= _animations.Length)
			{
				_animationIndex = 0;
			}
		}
	}
} //Manager
