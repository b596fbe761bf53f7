/*
 * Edits an AlertStyle through four bindable properties. Each user edit is written into the held
 * style and reported through StyleChanged. SetStyle must be called before any edit so that
 * alertStyle is not null. It copies the style's values into the properties while applyingStyle is
 * set, so the view model's own change handler ignores those assignments and no StyleChanged fires
 * while loading. GetStyle builds a new AlertStyle from the current property values rather than
 * returning the held instance.
 */
using DrareRa.DataStructures.Settings;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace DrareRa.ViewModel {
    public class AlertStyleEditorViewModel : BaseViewModel {

        AlertStyle alertStyle;
        /// <summary>
        /// True only during SetStyle, so that loading values is not mistaken for user edits.
        /// </summary>
        bool applyingStyle = false;

        AlertTypes alertType;
        public AlertTypes AlertType {
            get { return alertType; }
            set {
                if(alertType==value) return;
                alertType=value;
                OnPropertyChanged(nameof(AlertType));
            }
        }
        /// <summary>
        /// Lists every enum value, typed, as a source for selection controls.
        /// </summary>
        public IEnumerable AlertTypesList {
            get { return Enum.GetValues(typeof(AlertTypes)).Cast<AlertTypes>(); }
        }

        AlertColours alertColour;
        public AlertColours AlertColour {
            get { return alertColour; }
            set {
                if(alertColour==value) return;
                alertColour=value;
                OnPropertyChanged(nameof(AlertColour));
            }
        }
        public IEnumerable AlertColoursList {
            get { return Enum.GetValues(typeof(AlertColours)).Cast<AlertColours>(); }
        }

        int size;
        public int Size {
            get { return size; }
            set {
                if(size==value) return;
                size=value;
                OnPropertyChanged(nameof(Size));
            }
        }
        bool capitalLetters;
        public bool CapitalLetters {
            get { return capitalLetters; }
            set {
                if(capitalLetters==value) return;
                capitalLetters=value;
                OnPropertyChanged(nameof(CapitalLetters));
            }
        }

        public AlertStyleEditorViewModel() {
            PropertyChanged+=AlertStyleEditorViewModel_PropertyChanged;
        }

        /// <summary>
        /// Maps each changed property name onto the matching field of the held style and then
        /// raises StyleChanged. Any other property name is ignored.
        /// </summary>
        private void AlertStyleEditorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(applyingStyle) return;
            switch(e.PropertyName) {
                case nameof(AlertType):
                    alertStyle.AlertType = AlertType;
                    onStyleChanged();
                    break;
                case nameof(AlertColour):
                    alertStyle.AlertColour = AlertColour;
                    onStyleChanged();
                    break;
                case nameof(Size):
                    alertStyle.Size = Size;
                    onStyleChanged();
                    break;
                case nameof(CapitalLetters):
                    alertStyle.CapitalLetters = CapitalLetters;
                    onStyleChanged();
                    break;
            }
        }

        public void SetStyle(AlertStyle style) {
            alertStyle = style;
            applyingStyle=true;
            // Because of the setters' equality guards, values that match the current ones raise no
            // notification at all.
            AlertType=alertStyle.AlertType;
            AlertColour=alertStyle.AlertColour;
            Size=alertStyle.Size;
            CapitalLetters=alertStyle.CapitalLetters;
            applyingStyle=false;
        }
        /// <summary>
        /// Returns a fresh object, so later edits here do not change styles that were handed out
        /// earlier.
        /// </summary>
        public AlertStyle GetStyle() {
            return new AlertStyle {
                AlertType = AlertType,
                AlertColour = AlertColour,
                Size = Size,
                CapitalLetters = CapitalLetters,
            };
        }

        public event EventHandler StyleChanged;
        /// <summary>
        /// Raised once for each property edit the user actually makes.
        /// </summary>
        protected void onStyleChanged() { StyleChanged?.Invoke(this, new EventArgs()); }
    }
}
