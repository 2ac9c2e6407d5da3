/*
 * Contract for one options page: load, detect changes, validate and save, with a caption.
 */
namespace Alredor.Common.Options {
    public interface IOptionControl {
        string Caption { get; }
        void LoadOptions();
        bool CheckModified();
        bool CheckOptions();
        void SaveOptions();
    }
}
