/// <summary>
/// ゲームの状態です。GameManager が持ち、UIManager と CharacterBehaviour が参照します。
/// </summary>
public enum GameState
{
    WaitingForStart,
    Playing,
    GameOver
}
