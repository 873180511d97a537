/*
 * Wraps an ExtrusionSourceKind in an immutable object; Create and the constructor build the same
 * thing.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public sealed class ExtrusionSourceIdentity
    {
        private readonly ExtrusionSourceKind kind;

        public ExtrusionSourceKind Kind => kind;

        public static ExtrusionSourceIdentity Create(ExtrusionSourceKind kind) => new ExtrusionSourceIdentity(kind);

        public ExtrusionSourceIdentity(ExtrusionSourceKind kind)
        {
            this.kind = kind;
        }
    }
}
