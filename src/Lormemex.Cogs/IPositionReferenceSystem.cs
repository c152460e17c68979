/*
 * Reference frames hang under a parent frame, starting from Origin; a frame can be tied to an
 * entity, and frames can be removed.
 */
namespace Lormemex.Cogs
{
    public interface IPositionReferenceSystem
    {
        ReferenceFrame Origin { get; }

        ReferenceFrame AddReferenceFrame(ReferenceFrame parentFrame);

        ReferenceFrame AddReferenceFrame(Entity entity, ReferenceFrame parentFrame);

        void RemoveReferenceFrame(ReferenceFrame frame);
    }
}
