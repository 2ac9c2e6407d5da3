/*
 * Extends IAlredorForm with a client history and a navigation control, and with moving through
 * that history by index, by client, or one step either way.
 */
using Alredor.Common.Navigation;
using Alredor.Common.ClientControl;

namespace Alredor.Common.AlredorForm {
    public interface IAlredorFormDatapool2 : IAlredorForm {
        ClientHistory ClientHistory { get; }
        NavigationControl NavigationControl { get; }

        void SetClientControlFromHistory(int index);
        void SetClientControlFromHistory(IClientControl clientControl);
        void SetNextClient();
        void SetPrevClient();
    }
}
