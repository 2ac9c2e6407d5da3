/*
 * Supplies a start control's caption text and retranslates it.
 */
namespace Alredor.Common.Start {
    public interface IStartControl {
        string GetCaptionText();
        void Translate();
    }
}
