/*
 * Lets pages be added to an options form and selected by their Type.
 */
using System;

namespace Alredor.Common.Options {
    public interface IOptionsForm {
        void AddOptionControl(IOptionControl newOptionControl);
        void SelectOptionControl(Type optionControl);
    }
}
