/// <summary>
/// Shared enums. GAMEMODE's order matches the m_listGamescenes index that GameScene uses, so
/// KIDS_MODE selects index 2.
/// </summary>
public enum GAMEMODE { EASY_MODE, NORMAL_MODE, KIDS_MODE, INFINITY_MODE }

public enum GAME_STATE { IDLE, READY, INGAME, RESULTS }

public enum CHAR_STATE { IDLE }

public enum MODE_STATE_LEVEL { IDLE, INGAME, DIE }

public enum POLE_STATE { GAPFIXED, GAPMOVING, GAPCLOSING, GAPCHANGEPOS, GAPCHOMPING, GAPFIXEDANIM }

public enum ShaderEnum { Diffuse, Transparent }

public enum ShopBirdFlapAnimType { FLIP, FLAPPY, REVERSEFLIP, FLIPPY }

public enum MOVESTATES { }

public enum REWARD_TYPES { }
