/*
 * Contract for dock controls: LoadData takes an untyped object, and Translate takes nothing.
 */
namespace Alredor.Common
{
    public interface IDockControl
    {
        void LoadData(object obj);

		void Translate();
    }
}
