/*
 * Holds the labels for the add-clinic form: cancel, add and help captions, plus name, phone and
 * address field captions and a province help caption. It derives directly from
 * SubmitClaimViewResources rather than AddExpenseViewResources, so it declares its own cancel, add
 * and help properties. Its LoadResources override first runs the base chain, which fills the next
 * and back captions. It then sets the cancel caption from a common field.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
    public class AddClinicViewResources : SubmitClaimViewResources
    {
        /// <summary>
        /// Links these labels to AddClinicViewModel in the Ehc namespace.
        /// </summary>
        protected override System.Type ViewModelType => typeof(AddClinicViewModel);

        /// <summary>
        /// Has the same name and shape as the cancel caption on AddExpenseViewResources, but it is
        /// a separate property, because no shared base class declares it.
        /// </summary>
        private string _CancelButtonText = "";
        [ViewResource]
        public string CancelButtonText
        {
            get { return _CancelButtonText; }
            set { SetProperty(ref _CancelButtonText, value); }
        }

        private string _AddButtonText = "";
        [ViewResource]
        public string AddButtonText
        {
            get { return _AddButtonText; }
            set { SetProperty(ref _AddButtonText, value); }
        }

        private string _HelpText = "";
        [ViewResource]
        public string HelpText
        {
            get { return _HelpText; }
            set { SetProperty(ref _HelpText, value); }
        }

        private string _ClinicNameText = "";
        [ViewResource]
        public string ClinicNameText
        {
            get { return _ClinicNameText; }
            set { SetProperty(ref _ClinicNameText, value); }
        }

        private string _PhoneText = "";
        [ViewResource]
        public string PhoneText
        {
            get { return _PhoneText; }
            set { SetProperty(ref _PhoneText, value); }
        }

        private string _AddressText = "";
        [ViewResource]
        public string AddressText
        {
            get { return _AddressText; }
            set { SetProperty(ref _AddressText, value); }
        }

        private string _CityText = "";
        [ViewResource]
        public string CityText
        {
            get { return _CityText; }
            set { SetProperty(ref _CityText, value); }
        }

        private string _ProvinceText = "";
        [ViewResource]
        public string ProvinceText
        {
            get { return _ProvinceText; }
            set { SetProperty(ref _ProvinceText, value); }
        }

        private string _ProvinceHelpText = "";
        [ViewResource]
        public string ProvinceHelpText
        {
            get { return _ProvinceHelpText; }
            set { SetProperty(ref _ProvinceHelpText, value); }
        }

        private string _PostalText = "";
        [ViewResource]
        public string PostalText
        {
            get { return _PostalText; }
            set { SetProperty(ref _PostalText, value); }
        }

        private string _CountryText = "";
        [ViewResource]
        public string CountryText
        {
            get { return _CountryText; }
            set { SetProperty(ref _CountryText, value); }
        }

        /// <summary>
        /// Extends the loading chain instead of replacing it. The core resource load and the
        /// submit-claim next and back captions run before this class's own step.
        /// </summary>
        public override void LoadResources()
        {
            // Because base runs first, if the base load writes CancelButtonText, the
            // "cancelButton" common value assigned next is the one that stays.
            base.LoadResources();

            // Must be after LoadResources()
            CancelButtonText = GetCommonField("cancelButton");
        }
    }
}
