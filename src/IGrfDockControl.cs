/*
 * Adds to IDockControl a point given as two strings, and Reset.
 */
namespace Alredor.Common
{
    public interface IGrfDockControl : IDockControl
    {
        void AddPoint(string x, string y);

        void Reset();
    }
}
