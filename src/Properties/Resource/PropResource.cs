/*
 * Gives static, lazily filled access to four resource singletons, each cached in its own static
 * field on the first read of its property. The private constructor keeps the class from being
 * instantiated, so it is used only through these properties. For the copy resource, the cached
 * value is PropCopyCat.Instance, which itself returns one shared object, so both paths give the
 * same instance.
 */
namespace NorreRa.Properties.Resource
{
    /// 
    /// プロパティ親クラス
    /// 
    public class PropResource
    {
        //実態を持っているのはどこかが利便性かも知れないが、言語系で統一したい。
        private static PropCopyCat instanceCopycat;
        private static PropRipPrn instanceRipprn;
        private static PropRipCut instanceRipcut;
        private static PropResourceDef instanceDef;


        /// 
        /// コンストラクタ
        /// 
        private PropResource()
        {

        }
        /// 
        /// インスタンスゲット、プロパティ
        /// 
        public static PropCopyCat propCopyCat
        {
            get
            {
                // Checks the cache first, so PropCopyCat.Instance is read only on the first
                // access; the other three properties follow the same pattern.
                if (instanceCopycat == null)
                {
                    instanceCopycat = PropCopyCat.Instance;
                }
                return instanceCopycat;
            }
        }
        public static PropRipPrn propRipPrn
        {
            get
            {
                if (instanceRipprn == null)
                {
                    instanceRipprn = PropRipPrn.Instance;
                }
                return instanceRipprn;
            }
        }

        public static PropRipCut propRipCut
        {
            get
            {
                if (instanceRipcut == null)
                {
                    instanceRipcut = PropRipCut.Instance;
                }
                return instanceRipcut;
            }
        }
        public static PropResourceDef propResourceDef
        {
            get
            {
                if (instanceDef == null)
                {
                    instanceDef = PropResourceDef.Instance;
                }
                return instanceDef;
            }
        }
    }
}
