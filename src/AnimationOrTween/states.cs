	 
	 /// <summary>
	 /// Shared enums and delegates for the game: easing and loop choices whose member names CRLT
	 /// turns into strings for iTween, game and fish states, button and menu actions, and the
	 /// AnimationOrTween trigger and direction settings.
	 /// </summary>
	 public enum EaseType{
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic ,
		easeInQuart ,
		easeOutQuart ,
		easeInOutQuart ,
		easeInQuint ,
		easeOutQuint ,
		easeInOutQuint ,
		easeInSine ,
		easeOutSine ,
		easeInOutSine ,
		easeInExpo ,
		easeOutExpo ,
		easeInOutExpo ,
		easeInCirc ,
		easeOutCirc ,
		easeInOutCirc ,
		linear ,
		spring ,
		easeInBounce ,
		easeOutBounce ,
		easeInOutBounce ,
		easeInBack ,
		easeOutBack ,
		easeInOutBack ,
		easeInElastic ,
		easeOutElastic ,
		easeInOutElastic
		
		
	 }
	 public enum GameStateStatus
	 {
	 Paused,
	 YouWon,
	 TheyWon
	}
	 public enum FishState
	 {
	 Rest,
	 Fired,
	 Trail,
	 Dead
	}
	 public enum ButtonAction
	 {
	 RestartLevel,
	 LevelSelect,
	 MainMenu,
	 LoadLevel,
	 PauseGame,
	 CloseMenu,
	 Confirm,
	 Play,
	 MoveLeft,
	 MoveRight,
	 Credits,
	 DeactivateObjects
	}

	 /// <summary>
	 /// CRLT sends member names to iTween as text, so renaming a member changes the string iTween
	 /// receives.
	 /// </summary>
	 public enum LoopType {
		none,
		loop,
		pingPong
	 }
	 public enum LSAction
	 {
	 Menu,
	 LevelSelect
	 }
public delegate void PauseMenuDelegate();
public delegate void LoadingLevelDelegate();
namespace AnimationOrTween
{
	[System.Serializable]
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// Values line up with Direction: DisableAfterReverse shares -1 with Reverse, and
		/// DisableAfterForward shares 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
