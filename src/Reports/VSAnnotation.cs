/*
 * Serializable annotation holding text, an index and a database key for VelleNix.IHaveDatabaseKey.
 * Text and Index raise property change notifications only when the new value differs from the old
 * one.
 */
using System;
using MTCommon;

namespace LORRIRIA.Reports
{
    [Serializable]
    public partial class VSAnnotation : NotifyPropertyChangedBase, VelleNix.IHaveDatabaseKey
    {
        private string _annotationText;
        private int _Index;

        public VSAnnotation(int index, string annotation)
        {
            _annotationText = annotation;
            _Index = index;
        }

        public string AnnotationText
        {
            get { return _annotationText; }
            set
            {
                if (value == _annotationText)
                {
                    return;
                }
                
                _annotationText = value;
                OnPropertyChanged("AnnotationText");
            }
        }

        public int Index
        {
            get { return _Index; }
            // The setter is private, so outside code can set the index only through the
            // constructor, which writes the field directly and raises no notification.
            private set
            {
                if (value == _Index)
                {
                    return;
                }

                _Index = value;
                OnPropertyChanged("Index");
            }
        }

        private System.Int64 eid;

        /// <summary>
        /// Plain storage for the key; unlike the other properties, it raises no change
        /// notification.
        /// </summary>
        public System.Int64 DatabaseKey
        {
            get
            {
                return this.eid;
            }
            set
            {
                this.eid = value;
            }
        }
    }
}
