/*
 * Shows a modal Windows Forms message box when the block runs and turns the pressed button into
 * one of seven button events. Caption and Prompt are pin inputs, while Buttons and Icon are
 * properties. RunBlock stores the dialog result in Value, and GenerateDataEvents then raises the
 * matching event. Changing Buttons in the designer calls RaisePinsChanged, which sends the
 * designer's component change service a description of the current pins. The block can then show
 * only the outputs the chosen button set can produce.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using TalroRix;
using System.Reflection;

namespace TalroRix.Sys
{

    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    [ToolboxBitmap(typeof(TalroRix.Sys.MessageBox))]
    public class MessageBox : Component ,IDynamicPin
    {
        string m_caption="";
        string m_text="";
        System.Windows.Forms.MessageBoxButtons  m_buttons=System.Windows.Forms.MessageBoxButtons.OK;
        MBIcon                                  m_icon=MBIcon.None;
        /// <summary>
        /// Starts as OK and keeps the last dialog result between runs.
        /// </summary>
        System.Windows.Forms.DialogResult       m_value=System.Windows.Forms.DialogResult.OK;
        public MessageBox() : base()
        {
            CheckLicense();
            m_strHelpUrl = "Controls\\GUI\\Message_Box_component.htm";
            AddPin("Caption",           PinType.Input);
            AddPin("Prompt",            PinType.Input);
            AddPin("Ok",                PinType.Output, PinGroup.Outputs);
            AddPin("Cancel",            PinType.Output, PinGroup.Outputs);
            AddPin("Abort",             PinType.Output, PinGroup.Outputs);
            AddPin("Retry",             PinType.Output, PinGroup.Outputs);
            AddPin("Ignore",            PinType.Output, PinGroup.Outputs);
            AddPin("Yes",               PinType.Output, PinGroup.Outputs);
            AddPin("No",                PinType.Output, PinGroup.Outputs);
        }
        [Category("Inputs"),Description("The caption for the MessageBox")]
        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                m_caption=value;
                PropertySet("Caption");
            }
        }
        [Category("Inputs"),Description("The text for the MessageBox")]
        public string Prompt
        {
            get
            {
                return m_text;
            }
            set
            {
                m_text=value;
                PropertySet("Prompt");
            }
        }

        [Category("Inputs"),Description("The buttons to display on the MessageBox")]
        public System.Windows.Forms.MessageBoxButtons Buttons
        {
            get
            {
                return m_buttons;
            }
            set
            {
                m_buttons=value;
                // Pins are described again only at design time; at run time the pin layout stays
                // as it was.
                if(this.DesignMode)
                    RaisePinsChanged();
            }
        }
        /// <summary>
        /// MBIcon is cast straight to MessageBoxIcon when the box is shown, so its values must
        /// equal those of MessageBoxIcon.
        /// </summary>
        [Category("Inputs"),Description("The icon to display in the MessageBox")]
        public MBIcon Icon
        {
            get
            {
                return m_icon;
            }
            set
            {
                m_icon=value;
            }
        }
        [Category("Outputs"),Description("The value returned from the MessageBox dialog")]
        public System.Windows.Forms.DialogResult Value
        {
            get
            {
                return m_value;
            }
        }
        /// <summary>
        /// Always true; when concatenated into the event map text it renders as "True", giving
        /// entries such as "OkClicked:True".
        /// </summary>
        [Browsable(false)]
        public bool True    
        {
            get
            {
                return true;
            }
        }

        #region Events
        private EventHandler OkClickedEvent;		
        public event EventHandler OkClicked
        {
            add
            {
                OkClickedEvent += value;
            }
            remove
            {
                OkClickedEvent -= value;
            }
        }
        private EventHandler CancelClickedEvent;		
        public event EventHandler CancelClicked
        {
            add
            {
                CancelClickedEvent += value;
            }
            remove
            {
                CancelClickedEvent -= value;
            }
        }
        private EventHandler AbortClickedEvent;		
        public event EventHandler AbortClicked
        {
            add
            {
                AbortClickedEvent += value;
            }
            remove
            {
                AbortClickedEvent -= value;
            }
        }
        private EventHandler RetryClickedEvent;		
        public event EventHandler RetryClicked
        {
            add
            {
                RetryClickedEvent += value;
            }
            remove
            {
                RetryClickedEvent -= value;
            }
        }
        private EventHandler IgnoreClickedEvent;		
        public event EventHandler IgnoreClicked
        {
            add
            {
                IgnoreClickedEvent += value;
            }
            remove
            {
                IgnoreClickedEvent -= value;
            }
        }
        private EventHandler YesClickedEvent;		
        public event EventHandler YesClicked
        {
            add
            {
                YesClickedEvent += value;
            }
            remove
            {
                YesClickedEvent -= value;
            }
        }
        private EventHandler NoClickedEvent;		
        public event EventHandler NoClicked
        {
            add
            {
                NoClickedEvent += value;
            }
            remove
            {
                NoClickedEvent -= value;
            }
        }

        #endregion 
        #region RunBlock

        [Obfuscation(Exclude=false)]
        protected override void    RunBlock()
        {
            m_status="No Errors";
            try
            {
                // Fully qualified because this class's own name hides
                // System.Windows.Forms.MessageBox; the call blocks until the user closes the box.
                m_value=System.Windows.Forms.MessageBox.Show(m_text,m_caption,m_buttons,(System.Windows.Forms.MessageBoxIcon)m_icon);
            }
            catch(Exception e)
            {
                // On failure no button was pressed, so no button event follows.
                m_value=System.Windows.Forms.DialogResult.None;
                m_status=e.Message;
                ReportError(e);
            }
        }
        #endregion

        #region GenerateDataEvents

        [Obfuscation(Exclude=false)]
        protected override void GenerateDataEvents()
        {
            // A failed run leaves None, which like any result without a case raises nothing.
            switch(m_value)
            {
            case System.Windows.Forms.DialogResult.OK:
                RaiseEvent(OkClickedEvent,PINID.Value);
                break;
            case System.Windows.Forms.DialogResult.Cancel:
                RaiseEvent(CancelClickedEvent,PINID.Value);
                break;
            case System.Windows.Forms.DialogResult.Abort:
                RaiseEvent(AbortClickedEvent,PINID.Value);
                break;
            case System.Windows.Forms.DialogResult.Retry:
                RaiseEvent(RetryClickedEvent,PINID.Value);
                break;
            case System.Windows.Forms.DialogResult.Ignore:
                RaiseEvent(IgnoreClickedEvent,PINID.Value);
                break;
            case System.Windows.Forms.DialogResult.Yes:
                RaiseEvent(YesClickedEvent,PINID.Value);
                break;
            case System.Windows.Forms.DialogResult.No:
                RaiseEvent(NoClickedEvent,PINID.Value);
                break;
            }
        }
        #endregion 
        #region IDynamicPin implementation

        [Obfuscation(Exclude=false)]
        public bool ShowDynamicPropertyPage()
        {
            RaisePinsChanged();
            return true;
        }
        // this is a less intrusive way to tell parent component graphic needs changing
        public void RaiseChangedEvent()
        {
            RaisePinsChanged();
        }
        /// <summary>
        /// Reports a change through IComponentChangeService. Outside a designer the component has
        /// no site and GetService returns null; the resulting exception is swallowed, so nothing
        /// happens.
        /// </summary>
        private void RaiseComponentChanged(MemberDescriptor member, object oldvalue, object newvalue)
        {
            try
            {
                IComponentChangeService srv = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
                srv.OnComponentChanged(this, member, oldvalue, newvalue);
            }
            catch
            {
            }
        }
        [Obfuscation(Exclude=false)]
        private void RaisePinsChanged()
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this)["Value"];
            object oldvalue="something changed";
            string[] newvalue;
            string strTruePins="DI,DI";
            string strInputs="Caption,Prompt";
            string strInputName="Caption,Prompt";
            string strOutputPinTypes="";
            string strOutputPinNames="";
            string strOutputEventMaps="";
            // A Buttons value without a case leaves the three output strings empty, describing a
            // block with no outputs.
            switch(m_buttons)
            {
            case System.Windows.Forms.MessageBoxButtons.OK:
                strOutputPinTypes="DO";
                strOutputPinNames="OK";
                strOutputEventMaps+="OkClicked:"+True;
                break;
            case System.Windows.Forms.MessageBoxButtons.OKCancel:
                strOutputPinTypes="DO,DO";
                strOutputPinNames="OK,Cancel";
                strOutputEventMaps+="OkClicked:"+True+",CancelClicked:"+True;
                break;
            case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                strOutputPinTypes="DO,DO,DO";
                strOutputPinNames="Abort,Retry,Ignore";
                strOutputEventMaps+="AbortClicked:"+True+",RetryClicked:"+True+",IgnoreClicked:"+True;
                break;
            case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                strOutputPinTypes="DO,DO,DO";
                strOutputPinNames="Yes,No,Cancel";
                strOutputEventMaps+="YesClicked:"+True+",NoClicked:"+True+",CancelClicked:"+True;
                break;
            case System.Windows.Forms.MessageBoxButtons.YesNo:
                strOutputPinTypes="DO,DO";
                strOutputPinNames="Yes,No";
                strOutputEventMaps+="YesClicked:"+True+",NoClicked:"+True;
                break;
            case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                strOutputPinTypes="DO,DO";
                strOutputPinNames="Retry,Cancel";
                strOutputEventMaps+="RetryClicked:"+True+",CancelClicked:"+True;
                break;
            }
            newvalue=new string[]{strTruePins,
                                     strInputs,strInputName,
                                     strOutputPinTypes,strOutputPinNames,
                                     strOutputEventMaps};
            RaiseComponentChanged(prop, oldvalue, newvalue);
        }
        #endregion
    }
}
