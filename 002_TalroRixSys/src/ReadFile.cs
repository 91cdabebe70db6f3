/*
 * Reads a delimited text file as a block. Each run opens the file named by FileName, skips to the
 * start line set through LineCount, and reads LinesToRead lines, or every remaining line when that
 * is zero or less. Each line is split on Delimiter by ProcessLine, and the result is published as
 * Value. The shape of Value follows what was read: a single string, a one-dimensional double or
 * string array, or a two-dimensional string grid that SwapRowsAndCols can transpose. The reader is
 * closed at the end of every run, so the next run reopens the file and counts again from the start
 * line.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using TalroRix;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Design;

namespace TalroRix.Sys
{
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    [ToolboxBitmap(typeof(TalroRix.Sys.ReadFile))]
    [Editor(typeof(SystemEditor),typeof(ComponentEditor))]
    public class ReadFile : Component
    {
        string            m_strFileName="";
        /// <summary>
        /// Holds the configured start line before a run and the number of lines consumed after it;
        /// the LineCount getter reports this value.
        /// </summary>
        int               m_nLineCount;
        /// <summary>
        /// The reader's line position during a run, compared with the start line to decide whether
        /// lines must be skipped first.
        /// </summary>
        int               m_nCurrentLine;
        /// <summary>
        /// Set only when FileName receives a different text, so the next run closes any open reader
        /// and reopens the file.
        /// </summary>
        bool              m_bFileNameChanged;
        /// <summary>
        /// Lines gathered per run; zero or less means read to the end of the file.
        /// </summary>
        int               m_nLinesToRead=1;
        /// <summary>
        /// Kept apart from m_nLineCount so every run restarts from the same line even though
        /// m_nLineCount is overwritten with the lines consumed.
        /// </summary>
        int               m_nStartLine;
        object            m_Value;
        string            m_strDelimiter=",";
        bool              m_bEndOfFile;
        /// <summary>
        /// Open only while a run is in progress; every run, successful or failed, ends with it
        /// closed and null.
        /// </summary>
        private StreamReader   sr;
        bool              m_Transpose=false;
        public ReadFile() : base()
        {
            CheckLicense();
            m_strHelpUrl = "Controls\\System\\Read_file_control.htm";
            AddPin("FileName",          PinType.Input);
            AddPin("LineCount",         PinType.Input);
            AddPin("CloseFile",         PinType.Action);
            AddPin("Value",             PinType.Output, PinGroup.Outputs);
            AddPin("EndOfFile",         PinType.Output, PinGroup.Outputs);
            AddPin("Status",            PinType.Output, PinGroup.Status);
        }

        #region Dispose

        /// <summary>
        /// Closes any reader still open when the component is disposed explicitly.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(sr!=null)sr.Close();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region DataReady Event
        private EventHandler DataReadyEvent;		
        public event EventHandler DataReady
        {
            add
            {
                DataReadyEvent += value;
            }
            remove
            {
                DataReadyEvent -= value;
            }
        }
        #endregion 

        #region RunBlock

        [Obfuscation(Exclude=false)]
        protected override void    RunBlock()
        {
            // GenerateDataEvents compares against this exact text, so any other status suppresses
            // DataReady.
            m_status="No Errors";
            // A new file name forces the old reader closed before reopening; a failed open stores
            // the exception message as status and ends the run at once.
            if (m_bFileNameChanged)
            {
                try
                {
                    if(sr!=null)
                    {
                        sr.Close();
                        sr=null;
                    }
                    sr=new StreamReader(m_strFileName);
                }
                catch(Exception e)
                {
                    m_status=e.Message;
                    ReportError(e);
                    return;
                }
            }
            // Every run restarts at line zero of the reader with the configured start line as
            // target.
            m_bEndOfFile=false;
            m_nCurrentLine=0;
            m_nLineCount=m_nStartLine;
            m_bFileNameChanged=false;

            // Taken when the name did not change; because the reader is closed at the end of each
            // run, this is the usual path.
            if(sr==null)
            {
                try
                {
                    sr=new StreamReader(m_strFileName);
                    m_bEndOfFile=false;
                    m_nCurrentLine=0;
                }
                catch(Exception e)
                {
                    m_status=e.Message;
                    ReportError(e);
                    return;
                }
            }
            m_Value=null;
            try
            {
                // The reader sits at line zero, so lines are only skipped for a nonzero start
                // line. Reading past the end sets m_nLineCount to the lines actually present,
                // which also ends the loop: with a start line of 5 and a 3-line file, the read at
                // i=3 fails, m_nLineCount becomes 3, and 4<3 stops it.
                if (m_nCurrentLine != m_nLineCount)
                {
                    m_bEndOfFile = false;
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);
                    for (int i = 0;i < m_nLineCount;i++)
                    {
                        if (sr.ReadLine() == null)
                        {
                            m_bEndOfFile = true;
                            m_nLineCount = i;
                        }
                    }
                    m_nCurrentLine =m_nLineCount;
                }
                if(!m_bEndOfFile)
                {
                    // nMax tracks the largest field count of any line read, j the number of lines
                    // read.
                    int nMax=0;
                    int j=0;
                    bool nLoop=false;
                    // Each entry is the StringCollection of one line's fields, in file order.
                    System.Collections.ArrayList  SList =new System.Collections.ArrayList(1000);
                    while(!nLoop)
                    {
                        string strLine=sr.ReadLine();
                        if(strLine!=null)
                        {
                            SList.Add(ProcessLine(strLine));
                            nMax=Math.Max(((StringCollection)SList[j]).Count,nMax);
                        }
                        else
                        {
                            m_bEndOfFile=true;
                            break;
                        }
                        m_nCurrentLine++;
                        j++;
                        // With LinesToRead of 3 the loop stops once j reaches 3; zero or less
                        // never sets nLoop, so only the end of the file stops it.
                        if(m_nLinesToRead>0)
                        {
                            if(j>=m_nLinesToRead)
                                nLoop=true;
                        }
                    }
                    // LineCount now reports the position after the last line read: a start line of
                    // 2 plus 3 lines read gives 5.
                    m_nLineCount=m_nCurrentLine;
                    if(j>0)
                    {
                        // One line with one field yields a plain string; ProcessLine always
                        // returns at least one field, so index 0 exists.
                        if(j==1)
                        {
                            if(nMax==1)
                            {
                                try
                                {
                                    m_Value=((StringCollection)SList[0])[0];
                                }
                                catch(Exception)
                                {
                                }
                            }
                            else
                            {
                                string[] aStr=new string[nMax];
                                double[] aD  =new double[nMax];
                                bool nError=false;
                                for(int i=0; i<nMax; i++)
                                {
                                    aStr[i]=((StringCollection)SList[0])[i];

                                    try
                                    {
                                        aD[i] =Convert.ToDouble(aStr[i]);
                                    }
                                    catch(Exception)
                                    {
                                        nError=true;
                                    }
                                }
                                if(nError)
                                    m_Value=aStr;
                                else
                                    m_Value=aD;
                            }
                        }
                        else
                        {
                            // Several lines with one field each: the first field of every line
                            // becomes one element, and the first failed conversion stops further
                            // conversion and selects the string array.
                            if(nMax==1)
                            {
                                string[] aStr=new string[j];
                                double[] aD  =new double[j];
                                bool nError=false;
                                for(int i=0; i<j; i++)
                                {
                                    aStr[i]=((StringCollection)SList[i])[0];

                                    if(!nError)
                                    {
                                        try
                                        {
                                            aD[i] =Convert.ToDouble(aStr[i]);
                                        }
                                        catch(Exception)
                                        {
                                            nError=true;
                                        }
                                    }
                                }
                                if(nError)
                                    m_Value=aStr;
                                else
                                    m_Value=aD;
                            }
                            else
                            {
                                // Several lines with several fields give a grid of j rows by nMax
                                // columns; lines shorter than the widest leave null in their
                                // unused cells. The value assigned is the string grid, swapped to
                                // nMax rows by j columns when Transpose is set.
                                string[,] aStr=new string[j,nMax];
                                double[,] aD  =new double[j,nMax];
                                bool nError=false;
                                for(int i=0; i<j; i++)
                                {
                                    for(int k=0; k<((StringCollection)SList[i]).Count; k++)
                                    {
                                        aStr[i, k]=((StringCollection)SList[i])[k];

                                        if(!nError)
                                        {
                                            try
                                            {
                                                aD[i, k]  =Convert.ToDouble(aStr[i, k]);
                                            }
                                            catch(Exception)
                                            {
                                                nError=true;
                                            }
                                        }
                                    }
                                }
                                if(m_Transpose)
                                    m_Value=SwapRowsAndCols(aStr, j, nMax);
                                else
                                    m_Value=aStr;
                            }
                        }
                    }
                    else
                    {
                        // j is zero only when the very first read hits the end of the file.
                        m_Value="";
                    }
                }
                // Closing here on every path means the next run always reopens the file.
                if(sr!=null)
                {
                    sr.Close();
                    sr=null;
                }
                // Value is still null when skipping already reached the end of the file, so a run
                // that reads nothing outputs an empty string.
                if(m_Value==null)
                {
                    m_Value="";
                }
                if(m_bEndOfFile)
                    InternalCloseFile();
            }
            catch(Exception e)
            {
                // Any read failure closes the reader and records the message, which keeps
                // DataReady from firing.
                if(sr!=null)
                {
                    sr.Close();
                    sr=null;
                }
                m_status=e.Message;
                ReportError(e);
            }
        }
        #endregion

        #region GenerateDataEvents

        /// <summary>
        /// Raises DataReady only when RunBlock recorded no exception message.
        /// </summary>
        protected override void GenerateDataEvents()
        {
            if(m_status=="No Errors")
            {
                RaiseEvent(DataReadyEvent,PINID.Value);
            }
        }
        #endregion 

        #region Properties

        public string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                // Assigning the same name again leaves the reopen flag untouched.
                if(value!=m_strFileName)
                {
                    m_bFileNameChanged=true;
                    m_strFileName=value;
                }
                PropertySet("FileName");
            }
        }
        /// <summary>
        /// Setting fixes the start line for every later run; reading after a run gives the position
        /// following the last line read.
        /// </summary>
        public int LineCount
        {
            get
            {
                return m_nLineCount;
            }
            set
            {
                m_nLineCount=value;
                m_nStartLine=value;
                PropertySet("LineCount");
            }
        }
        [Browsable(false)]
        public object Value
        {
            get
            {
                return m_Value;
            }
        }
        [Browsable(false)]
        public object EndOfFile
        {
            get
            {
                return m_bEndOfFile;
            }
        }
        public int LinesToRead
        {
            get
            {
                return m_nLinesToRead;
            }
            set
            {
                m_nLinesToRead=value;
            }
        }
        /// <summary>
        /// Matched as a whole string, so a multi-character delimiter such as "::" splits correctly;
        /// an empty delimiter keeps each line as one field.
        /// </summary>
        [Editor(typeof(DelimiterEditor), typeof(UITypeEditor))]
        public string Delimiter
        {
            get
            {
                return m_strDelimiter;
            }
            set
            {
                m_strDelimiter=value;
            }
        }
        public bool Transpose
        {
            get
            {
                return m_Transpose;
            }
            set
            {
                m_Transpose=value;
            }
        }
        /// <summary>
        /// Write-only action input whose value is ignored; InvokePendingActions closes the reader
        /// when the CloseFile action is pending.
        /// </summary>
        [Browsable(false)]
        public object CloseFile
        {
            set
            {
                PropertySet("CloseFile");
            }
        }
        #endregion 

        #region InvokePendingActions

        protected override void InvokePendingActions()
        {
            if(ActionPending("CloseFile"))
            {
                InternalCloseFile();
            }
        }
        #endregion

        #region ShowPropertyPages

        /// <summary>
        /// Returns false when opening the editor throws, true otherwise.
        /// </summary>
        protected override bool ShowPropertyPages()
        {
            try
            {
                SystemEditor pEditor=new SystemEditor();
                pEditor.EditComponent(null, this);
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region OverloadUtilities

        /// <summary>
        /// Splits one line at each occurrence of the delimiter, left to right. An empty line gives
        /// a single empty field, and a leading delimiter gives an empty first field. A trailing
        /// delimiter adds nothing because the loop ends once the remainder is empty: "a,b," gives
        /// {"a","b"} and ",a" gives {"","a"}.
        /// </summary>
        [Obfuscation(Exclude=false)]
        StringCollection ProcessLine(string strLine)
        {
            int    nPos=0;
            string strTemp=strLine;
            string strString;
            
            StringCollection SCol=new StringCollection();
            if(strTemp!="")
            {
                while(strTemp.Length>0)
                {
                    if(m_strDelimiter!="")
                        nPos=strTemp.IndexOf(m_strDelimiter,0);
                    else
                        nPos=-1;
                    if(nPos==-1)
                    {
                        SCol.Add(strTemp);
                        break;
                    }
                    else
                    {
                        strString=strTemp.Substring(0,nPos);
                        strTemp=strTemp.Remove(0, nPos+m_strDelimiter.Length);
                        SCol.Add(strString);
                    }
                }
            }
            else SCol.Add("");
            return SCol;
        }
        /// <summary>
        /// Does nothing when no reader is open.
        /// </summary>
        [Obfuscation(Exclude=false)]
        void InternalCloseFile()
        {
            if(sr!=null)
            {
                sr.Close();
                sr=null;
            }
        }
        /// <summary>
        /// Copies each cell [i,j] to [j,i], so a 2-by-3 grid becomes 3-by-2.
        /// </summary>
        [Obfuscation(Exclude=false)]
        string[,] SwapRowsAndCols(string[,] strArray, int rows, int cols)
        {
            string[,] strTempArray=new string[cols, rows];
            for(int i=0; i<rows; i++)
            {
                for(int j=0; j<cols; j++)
                {
                    strTempArray[j,i]=strArray[i,j];
                }
            }
            return strTempArray;
        }
        #endregion 

    }
}
