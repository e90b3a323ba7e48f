/*
 * Turns a card's covered person into bindable display strings: a full name, the relationship and
 * the patient code.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class CardCoveredLifeObservable : ObservableObject
    {
        string _Name = "";
        string _Relationship = "";
        string _PatientCode = "";

        public CardCoveredLifeObservable(CardCoveredLife coveredLife)
        {
            CoveredLife = coveredLife;
            // First and last names are joined by one space. A null part concatenates as empty,
            // which leaves a stray leading or trailing space.
            Name = CoveredLife.FirstName + " " + CoveredLife.LastName;
            Relationship = CoveredLife.Relationship;
            PatientCode = CoveredLife.PatientId;
        }

        /// <summary>
        /// Private and read only in the constructor, so the display strings are a one-time snapshot
        /// of the model.
        /// </summary>
        CardCoveredLife CoveredLife
        {
            get;
            set;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                SetProperty(ref _Name, value);
            }
        }

        public string Relationship
        {
            get
            {
                return _Relationship;
            }
            set
            {
                SetProperty(ref _Relationship, value);
            }
        }

        public string PatientCode
        {
            get
            {
                return _PatientCode;
            }
            set
            {
                SetProperty(ref _PatientCode, value);
            }
        }
    }
}
