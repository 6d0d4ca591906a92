// Namespaces that the screens import and that hold nothing they need.
namespace com.game.Utils { }
namespace Com.Game.Module.Home { }
namespace Com.Game.Tool { }
namespace com.game.module.Copy { }
namespace Com.Game.Module.Utils { }
namespace Com.Game.Utils { }
namespace QAssetBundle { }
namespace com.game.module.core { }
namespace com.game.Public.Tip { }
