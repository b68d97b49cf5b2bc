// Namespaces the first-commit files import that hold nothing they need.
namespace App.Core.ViewModels { }
namespace Selvolia.Mobile.Common.Core.Enumerators { }
namespace Selvolia.Mobile.Common.Core.Services { }
namespace Selvolia.Mobile.Common.Core.Utils { }
