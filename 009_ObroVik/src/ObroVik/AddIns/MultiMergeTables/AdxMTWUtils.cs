/*
 * Shared helpers for the multi-table merge add-in: constants and a thread-info factory, two lazily
 * cached sets of DPI-scaled images, string and memory utilities, a deferred-string wrapper, and a
 * dispatcher that runs callbacks after a delay. The sprite classes and Utils keep no state beyond
 * their cached fields, so callers just read properties or call static methods. AsyncDispatcher is
 * the stateful piece. PostCallback records an AsyncProc under a numeric ID. A worker thread then
 * posts that ID to the dispatcher's hidden window after the delay. WndProc looks the ID up and
 * runs the callback on the thread that pumps that window's messages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.MultiMergeTables.Localization;

namespace ObroVik.AddIns.MultiMergeTables
{
    /// <summary>
    /// Constants and a factory for the add-in's AdxThreadInfoProperties.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class Consts
    {
        /// <summary>
        /// Upper end of the progress range, expressed on this integer scale.
        /// </summary>
        public const int ProgressMaxValue = 100000;
        /// <summary>
        /// Fixed count of wizard steps; code that relies on this number must be kept in step with
        /// it if steps are added or removed.
        /// </summary>
        public const int WizardStepsCount = 7;

        /// <summary>
        /// Builds a new AdxThreadInfoProperties on every call, so callers that need one shared
        /// instance must cache the result themselves. It is initialised from six values: the
        /// ProColPersonalThread25Class type, two resource managers, the executing assembly, the
        /// xl_suite image and a Blank buy-now URL code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties adxInfoProps_AppGalleryThread = new AdxThreadInfoProperties();
            Type adxInfoFromThreadType = typeof(AdxProColThread.ProColPersonalThread25Class);
            // The first resource manager resolves to this add-in's Localization namespace and the
            // second to _TalraRen.Localization, so both string sources are handed over.
            adxInfoProps_AppGalleryThread.Init(adxInfoFromThreadType, Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, System.Reflection.Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.Blank);
            return adxInfoProps_AppGalleryThread;
        }
    }

    /// <summary>
    /// Lazily built DPI image sets drawn from the mtw_single_table_sev_lookup series. Each property
    /// creates its SpriteSet on first read and returns the same cached object afterwards.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal static class AddinDPISprites_MLs
    {
        /// <summary>
        /// Backing caches for the properties below; each stays null until its property is first
        /// read.
        /// </summary>
        private static ObroVik.AddIns.Styles.SpriteSet i_blue;
        private static ObroVik.AddIns.Styles.SpriteSet main_mockup;
        private static ObroVik.AddIns.Styles.SpriteSet select_second_table;
        private static ObroVik.AddIns.Styles.SpriteSet select_matching_columns;
        private static ObroVik.AddIns.Styles.SpriteSet select_columns_to_update;
        private static ObroVik.AddIns.Styles.SpriteSet select_columns_to_add;
        private static ObroVik.AddIns.Styles.SpriteSet add_another_tables;
        private static ObroVik.AddIns.Styles.SpriteSet add_non_matching_rows;
        private static ObroVik.AddIns.Styles.SpriteSet add_dupe_to_the_end;
        private static ObroVik.AddIns.Styles.SpriteSet insert_dupe;

        /// <summary>
        /// Info icon with all five scale slots filled, from 100 to 200 percent in 25-point steps.
        /// The numbered images below fill only the 100, 150 and 200 slots.
        /// </summary>
        internal static ObroVik.AddIns.Styles.SpriteSet I_blue
        {
            get
            {
                // The null check makes construction happen once; later reads go straight to the
                // return.
                if (i_blue == null)
                {
                    i_blue = new ObroVik.AddIns.Styles.SpriteSet();
                    i_blue.Sprite100 = AddinImages.i_blue_16;
                    i_blue.Sprite125 = AddinImages.i_blue_20;
                    i_blue.Sprite150 = AddinImages.i_blue_24;
                    i_blue.Sprite175 = AddinImages.i_blue_28;
                    i_blue.Sprite200 = AddinImages.i_blue_32;
                }
                return i_blue;
            }
        }
        /// <summary>
        /// Image 1 of nine numbered images in this class. Every one maps its base, x1_5 and x2
        /// resources to the 100, 150 and 200 slots.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet Main_mockup
        {
            get
            {
                if (main_mockup == null)
                {
                    main_mockup = new ObroVik.AddIns.Styles.SpriteSet();
                    main_mockup.Sprite100 = AddinImages.mtw_single_table_sev_lookup_1;
                    // The 125 and 175 slots are left unset for all numbered images.
                    main_mockup.Sprite150 = AddinImages.mtw_single_table_sev_lookup_1_x1_5;
                    main_mockup.Sprite200 = AddinImages.mtw_single_table_sev_lookup_1_x2;
                }
                return main_mockup;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_second_table
        {
            get
            {
                if (select_second_table == null)
                {
                    select_second_table = new ObroVik.AddIns.Styles.SpriteSet();
                    select_second_table.Sprite100 = AddinImages.mtw_single_table_sev_lookup_2;
                    select_second_table.Sprite150 = AddinImages.mtw_single_table_sev_lookup_2_x1_5;
                    select_second_table.Sprite200 = AddinImages.mtw_single_table_sev_lookup_2_x2;
                }
                return select_second_table;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_matching_columns
        {
            get
            {
                if (select_matching_columns == null)
                {
                    select_matching_columns = new ObroVik.AddIns.Styles.SpriteSet();
                    select_matching_columns.Sprite100 = AddinImages.mtw_single_table_sev_lookup_3;
                    select_matching_columns.Sprite150 = AddinImages.mtw_single_table_sev_lookup_3_x1_5;
                    select_matching_columns.Sprite200 = AddinImages.mtw_single_table_sev_lookup_3_x2;
                }
                return select_matching_columns;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_columns_to_update
        {
            get
            {
                if (select_columns_to_update == null)
                {
                    select_columns_to_update = new ObroVik.AddIns.Styles.SpriteSet();
                    select_columns_to_update.Sprite100 = AddinImages.mtw_single_table_sev_lookup_4;
                    select_columns_to_update.Sprite150 = AddinImages.mtw_single_table_sev_lookup_4_x1_5;
                    select_columns_to_update.Sprite200 = AddinImages.mtw_single_table_sev_lookup_4_x2;
                }
                return select_columns_to_update;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_columns_to_add
        {
            get
            {
                if (select_columns_to_add == null)
                {
                    select_columns_to_add = new ObroVik.AddIns.Styles.SpriteSet();
                    select_columns_to_add.Sprite100 = AddinImages.mtw_single_table_sev_lookup_5;
                    select_columns_to_add.Sprite150 = AddinImages.mtw_single_table_sev_lookup_5_x1_5;
                    select_columns_to_add.Sprite200 = AddinImages.mtw_single_table_sev_lookup_5_x2;
                }
                return select_columns_to_add;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Add_another_tables
        {
            get
            {
                if (add_another_tables == null)
                {
                    add_another_tables = new ObroVik.AddIns.Styles.SpriteSet();
                    add_another_tables.Sprite100 = AddinImages.mtw_single_table_sev_lookup_6;
                    add_another_tables.Sprite150 = AddinImages.mtw_single_table_sev_lookup_6_x1_5;
                    add_another_tables.Sprite200 = AddinImages.mtw_single_table_sev_lookup_6_x2;
                }
                return add_another_tables;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Add_non_matching_rows
        {
            get
            {
                if (add_non_matching_rows == null)
                {
                    add_non_matching_rows = new ObroVik.AddIns.Styles.SpriteSet();
                    add_non_matching_rows.Sprite100 = AddinImages.mtw_single_table_sev_lookup_7;
                    add_non_matching_rows.Sprite150 = AddinImages.mtw_single_table_sev_lookup_7_x1_5;
                    add_non_matching_rows.Sprite200 = AddinImages.mtw_single_table_sev_lookup_7_x2;
                }
                return add_non_matching_rows;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Add_dupe_to_the_end
        {
            get
            {
                if (add_dupe_to_the_end == null)
                {
                    add_dupe_to_the_end = new ObroVik.AddIns.Styles.SpriteSet();
                    add_dupe_to_the_end.Sprite100 = AddinImages.mtw_single_table_sev_lookup_8;
                    add_dupe_to_the_end.Sprite150 = AddinImages.mtw_single_table_sev_lookup_8_x1_5;
                    add_dupe_to_the_end.Sprite200 = AddinImages.mtw_single_table_sev_lookup_8_x2;
                }
                return add_dupe_to_the_end;
            }
        }
        /// <summary>
        /// Image 9; the numbers run in property order, starting from Main_mockup at 1.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet Insert_dupe
        {
            get
            {
                if (insert_dupe == null)
                {
                    insert_dupe = new ObroVik.AddIns.Styles.SpriteSet();
                    insert_dupe.Sprite100 = AddinImages.mtw_single_table_sev_lookup_9;
                    insert_dupe.Sprite150 = AddinImages.mtw_single_table_sev_lookup_9_x1_5;
                    insert_dupe.Sprite200 = AddinImages.mtw_single_table_sev_lookup_9_x2;
                }
                return insert_dupe;
            }
        }
    }

    /// <summary>
    /// Same property names and the same I_blue images as AddinDPISprites_MLs. The numbered images
    /// come from the mtw_sev_tables_single_lookup series instead, so reading from this class rather
    /// than the other swaps the whole image series.
    /// </summary>
    internal static class AddinDPISprites_MsL
    {
        /// <summary>
        /// Separate caches from the other class, so each class builds and holds its own SpriteSet
        /// objects even where the images are the same.
        /// </summary>
        private static ObroVik.AddIns.Styles.SpriteSet i_blue;
        private static ObroVik.AddIns.Styles.SpriteSet main_mockup;
        private static ObroVik.AddIns.Styles.SpriteSet select_second_table;
        private static ObroVik.AddIns.Styles.SpriteSet select_matching_columns;
        private static ObroVik.AddIns.Styles.SpriteSet select_columns_to_update;
        private static ObroVik.AddIns.Styles.SpriteSet select_columns_to_add;
        private static ObroVik.AddIns.Styles.SpriteSet add_another_tables;
        private static ObroVik.AddIns.Styles.SpriteSet add_non_matching_rows;
        private static ObroVik.AddIns.Styles.SpriteSet add_dupe_to_the_end;
        private static ObroVik.AddIns.Styles.SpriteSet insert_dupe;

        internal static ObroVik.AddIns.Styles.SpriteSet I_blue
        {
            get
            {
                if (i_blue == null)
                {
                    i_blue = new ObroVik.AddIns.Styles.SpriteSet();
                    i_blue.Sprite100 = AddinImages.i_blue_16;
                    i_blue.Sprite125 = AddinImages.i_blue_20;
                    i_blue.Sprite150 = AddinImages.i_blue_24;
                    i_blue.Sprite175 = AddinImages.i_blue_28;
                    i_blue.Sprite200 = AddinImages.i_blue_32;
                }
                return i_blue;
            }
        }

        /// <summary>
        /// Image 1 of this series; the following properties take 2 to 9 in order, and each fills
        /// only the 100, 150 and 200 slots.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet Main_mockup
        {
            get
            {
                if (main_mockup == null)
                {
                    main_mockup = new ObroVik.AddIns.Styles.SpriteSet();
                    main_mockup.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_1;
                    main_mockup.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_1_x1_5;
                    main_mockup.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_1_x2;
                }
                return main_mockup;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_second_table
        {
            get
            {
                if (select_second_table == null)
                {
                    select_second_table = new ObroVik.AddIns.Styles.SpriteSet();
                    select_second_table.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_2;
                    select_second_table.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_2_x1_5;
                    select_second_table.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_2_x2;
                }
                return select_second_table;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_matching_columns
        {
            get
            {
                if (select_matching_columns == null)
                {
                    select_matching_columns = new ObroVik.AddIns.Styles.SpriteSet();
                    select_matching_columns.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_3;
                    select_matching_columns.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_3_x1_5;
                    select_matching_columns.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_3_x2;
                }
                return select_matching_columns;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_columns_to_update
        {
            get
            {
                if (select_columns_to_update == null)
                {
                    select_columns_to_update = new ObroVik.AddIns.Styles.SpriteSet();
                    select_columns_to_update.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_4;
                    select_columns_to_update.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_4_x1_5;
                    select_columns_to_update.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_4_x2;
                }
                return select_columns_to_update;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Select_columns_to_add
        {
            get
            {
                if (select_columns_to_add == null)
                {
                    select_columns_to_add = new ObroVik.AddIns.Styles.SpriteSet();
                    select_columns_to_add.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_5;
                    select_columns_to_add.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_5_x1_5;
                    select_columns_to_add.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_5_x2;
                }
                return select_columns_to_add;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Add_another_tables
        {
            get
            {
                if (add_another_tables == null)
                {
                    add_another_tables = new ObroVik.AddIns.Styles.SpriteSet();
                    add_another_tables.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_6;
                    add_another_tables.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_6_x1_5;
                    add_another_tables.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_6_x2;
                }
                return add_another_tables;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Add_non_matching_rows
        {
            get
            {
                if (add_non_matching_rows == null)
                {
                    add_non_matching_rows = new ObroVik.AddIns.Styles.SpriteSet();
                    add_non_matching_rows.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_7;
                    add_non_matching_rows.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_7_x1_5;
                    add_non_matching_rows.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_7_x2;
                }
                return add_non_matching_rows;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Add_dupe_to_the_end
        {
            get
            {
                if (add_dupe_to_the_end == null)
                {
                    add_dupe_to_the_end = new ObroVik.AddIns.Styles.SpriteSet();
                    add_dupe_to_the_end.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_8;
                    add_dupe_to_the_end.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_8_x1_5;
                    add_dupe_to_the_end.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_8_x2;
                }
                return add_dupe_to_the_end;
            }
        }
        public static ObroVik.AddIns.Styles.SpriteSet Insert_dupe
        {
            get
            {
                if (insert_dupe == null)
                {
                    insert_dupe = new ObroVik.AddIns.Styles.SpriteSet();
                    insert_dupe.Sprite100 = AddinImages.mtw_sev_tables_single_lookup_9;
                    insert_dupe.Sprite150 = AddinImages.mtw_sev_tables_single_lookup_9_x1_5;
                    insert_dupe.Sprite200 = AddinImages.mtw_sev_tables_single_lookup_9_x2;
                }
                return insert_dupe;
            }
        }
    }

    /// <summary>
    /// Stateless helpers for forced memory release, case-insensitive comparison that tolerates
    /// null, and word wrapping.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class Utils
    {
        /// <summary>
        /// First waits for pending finalizers, so objects those finalizers let go of can be
        /// reclaimed. Then it runs a forced collection on the highest allowed generation.
        /// </summary>
        internal static void ReleaseMemory()
        {
            GC.WaitForPendingFinalizers();
            // Generation 3 is requested and then clamped to GC.MaxGeneration. Where MaxGeneration
            // is 2, the call becomes GC.Collect(2, Forced).
            int gen = 3;
            if (GC.MaxGeneration < gen)
                gen = GC.MaxGeneration;
            GC.Collect(gen, GCCollectionMode.Forced);
        }

        /// <summary>
        /// Lower-cases both sides with the current culture, so "Sheet1" and "SHEET1" match. A null
        /// argument is replaced by a placeholder that differs for each parameter, so null compared
        /// with null returns false.
        /// </summary>
        internal static bool CompareInsensitive(string text1, string text2)
        {
            string ucText1 = (text1 == null ? "1" : text1.ToLower());
            string ucText2 = (text2 == null ? "2" : text2.ToLower());
            return ucText1 == ucText2;
        }

        /// <summary>
        /// Wraps text into lines joined by Environment.NewLine. It breaks only at a space at or
        /// after maxLen, so no word is split and a line may run longer than maxLen. A line no
        /// longer than maxLen is returned unchanged, and a null line throws on Length.
        /// </summary>
        internal static string LineToText(string line, int maxLen)
        {
            string retVal = string.Empty;
            string src = line;
            string tmpVal = string.Empty;
            // Example with maxLen 4 and "alpha beta gamma". The first space at or after index 4 is
            // at 5, giving "alpha", and the rest trims to "beta gamma". Its space at 4 gives
            // "beta". "gamma" has no space, so the loop stops and it is appended, giving three
            // lines.
            if (src.Length > maxLen)
            {
                while (maxLen < src.Length)
                {
                    // The search starts at maxLen, so each cut falls at the first word boundary
                    // that is not before the limit. A result of -1 (no further space) or 0 ends
                    // the wrapping.
                    int idx = src.IndexOf(" ", maxLen);
                    if (idx > 0)
                    {
                        tmpVal = src.Substring(0, idx);

                        // Removing up to the space and trimming drops the separator and any run of
                        // spaces, so the next piece starts at a word.
                        src = src.Remove(0, idx).Trim();
                        if (string.IsNullOrEmpty(retVal))
                            retVal = tmpVal;
                        else
                            retVal = string.Format("{0}{1}{2}", retVal, Environment.NewLine, tmpVal);
                    }
                    else
                        break;
                }
                // Whatever is left after the last break becomes the final line, whether it is
                // short or simply has no space past maxLen.
                if (src.Length > 0)
                {
                    if (string.IsNullOrEmpty(retVal))
                        retVal = src;
                    else
                        retVal = string.Format("{0}{1}{2}", retVal, Environment.NewLine, src);
                }
            }
            else
                retVal = line;

            return retVal;
        }
    }

    /// <summary>
    /// Record of one pending callback: the handler, its argument, a name, and the ID that the
    /// posted window message carries back.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class AsyncProc
    {
        internal string Name { get; private set; }
        internal AsyncHandler Action { get; private set; }
        internal object Param { get; private set; }
        internal int ID { get; private set; }

        internal AsyncProc(string name, AsyncHandler action, object param, int id)
        {
            Name = name;
            ID = id;
            Action = action;
            Param = param;
        }
    }

    /// <summary>
    /// Hidden native window that turns a delayed message back into a call on the thread that owns
    /// the window.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class AsyncDispatcher : NativeWindow
    {
        /// <summary>
        /// Pending callbacks; PostCallback adds entries and ExecuteCallback removes each one after
        /// it runs.
        /// </summary>
        System.Collections.Generic.List<AsyncProc> asyncCallBacks;
        /// <summary>
        /// Number from RegisterWindowMessage; within a session the same name always yields the same
        /// number, and only messages with this number are treated as callbacks.
        /// </summary>
        uint messageID;
        /// <summary>
        /// Handle cached at construction so that worker threads can post to it.
        /// </summary>
        IntPtr thisHandle = IntPtr.Zero;

        /// <summary>
        /// Next ID to hand out; it starts at 1 and wraps back to 1 before reaching int.MaxValue.
        /// </summary>
        int procID = 1;
        
        /// <summary>
        /// The handle is created here, so its messages are delivered to whichever thread constructs
        /// the dispatcher, and that thread must pump messages for callbacks to run.
        /// </summary>
        internal AsyncDispatcher()
        {
            var cp = new CreateParams { Caption = string.Empty }; // a caption, which Mono's window system needs
            CreateHandle(cp);
            thisHandle = base.Handle;

            asyncCallBacks = new System.Collections.Generic.List<AsyncProc>();
            messageID = WinAPI.RegisterWindowMessage("WM_MTWASYNCCOMMAND");
        }

        internal void Dispose()
        {
            try { this.DestroyHandle(); } catch (InvalidCastException) { this.ReleaseHandle(); } // Mono's window system destroys only controls' windows: this one is let go
        }

        /// <summary>
        /// Finds the pending entry with the given ID, invokes it with its stored argument, then
        /// removes it. An ID with no entry does nothing.
        /// </summary>
        private void ExecuteCallback(int id)
        {
            var proc = asyncCallBacks.FirstOrDefault((AsyncProc ap) =>
            {
                return ap.ID == id;
            });
            if (proc != null)
            {
                proc.Action.Invoke(proc.Param);
                asyncCallBacks.Remove(proc);
            }
        }

        /// <summary>
        /// Default processing runs first. Then a message with the registered number is treated as a
        /// callback, with WParam carrying the ID.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == messageID)
            {
                ExecuteCallback(m.WParam.ToInt32());
            }
        }

        /// <summary>
        /// Stores the callback under the current procID, then starts a new thread that sleeps delay
        /// milliseconds and posts that ID. PostMessage returns at once, so the callback later runs
        /// in WndProc on the window's thread, not on the worker, and each call uses one thread.
        /// Example: with procID 5 and delay 200, entry 5 is stored, WParam 5 is posted after about
        /// 200 ms, and procID becomes 6.
        /// </summary>
        internal void PostCallback(string name, AsyncHandler callback, object param, int delay)
        {
            asyncCallBacks.Add(new AsyncProc(name, callback, param, this.procID));
            // The ID reaches the thread as Start's argument rather than through the closure, so
            // the increment below cannot change which ID the thread posts.
            new System.Threading.Thread((object p) =>
            {
                System.Threading.Thread.Sleep(delay);
                int pid = (int)p;
                WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)pid, IntPtr.Zero);
            })
            .Start(procID);
            procID++;
            // The wrap keeps IDs positive so they still fit in the int read back from WParam.
            if (procID >= int.MaxValue)
                procID = 1;
        }
    }

    /// <summary>
    /// Defers producing a string until ToString is called. The delegate is re-run on each call, so
    /// every call returns its current result.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class StringWrapper
    {
        Func<string> result = null;

        internal StringWrapper(Func<string> getValue)
        {
            this.result = getValue;
        }

        /// <summary>
        /// Returns null when the wrapper was built with a null delegate.
        /// </summary>
        public override string ToString()
        {
            if (this.result != null)
                return result.Invoke();
            return null;
        }
    }
}
