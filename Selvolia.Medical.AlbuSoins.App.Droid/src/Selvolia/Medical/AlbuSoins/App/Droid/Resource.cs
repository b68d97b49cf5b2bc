using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The app's additions to the Resource class that the build generates from Resources/.
    /// </summary>
    public partial class Resource
    {
        /// <summary>
        /// The drawables' ids, also found by name.
        /// </summary>
        public partial class Drawable
        {
            private static Dictionary<string, int> idsByName;

            /// <summary>
            /// The id of the drawable named by a view model (IconPath, AvatarImgPath...); 0, which
            /// shows no image, for a null or unknown name.
            /// </summary>
            public static int Resolve(string _name)
            {
                if (idsByName == null)
                {
                    idsByName = typeof(Drawable).GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Where(f => f.IsLiteral && f.FieldType == typeof(int))
                        .ToDictionary(f => f.Name, f => (int)f.GetRawConstantValue());
                }
                return _name != null && idsByName.TryGetValue(_name, out int id) ? id : 0;
            }
        }
    }
}
