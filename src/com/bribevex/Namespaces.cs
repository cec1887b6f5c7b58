// Own namespaces that first-commit files import but nothing declares anything in.

namespace com.bribevex.Context.Actor { }
namespace com.bribevex.Context.Logger { }
namespace com.bribevex.Context.Game.Common { }
namespace com.bribevex.Context.Game.Idiom.Event { }
namespace com.bribevex.EncryptData { }
namespace com.bribevex.EncryptData.Report { }
namespace com.bribevex.FileManager { }
namespace com.bribevex.Ui { }
namespace com.bribevex.SDK.Http { }
namespace com.bribevex.SDK.Ad { }
namespace com.bribevex.SDK.Net { }
namespace com.bribevex.SDK.ThirdParty.mta { }
namespace com.bribevex.SDK.UI.Commands { }
