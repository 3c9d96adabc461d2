/*
 * Builds the simulator page's whole visual tree in code and sets it as the page content inside a
 * vertical ScrollViewer. The sections are an equipment header, a character panel with tabbed
 * equipment, costume, buff, option and skill views, a buff frame, and rows for base stats and
 * trait stats. InitializeComponent creates each control, stores it in an internal field that the
 * rest of the partial class reads, and hooks it to the class's event handlers. Small factory
 * helpers give buttons, value texts and rows a uniform layout. Equipment slot buttons take their
 * Tag from a running counter into a fixed location table, so the order in which slots are created
 * matters.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SQLiteWrapHelper;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using GlobalRagInfo;
using RagDoramSimulator;

namespace RagDoram
{
    /// <summary>
    /// Data holder with four public fields. IsIncrease starts as true, so a new instance describes
    /// an increase unless the caller sets it to false.
    /// </summary>
    public class StatusChangeInfo
    {
        public int StatusPoint;
        public int CurrentStatus;
        public int CurrentLevel;
        public bool IsIncrease = true;
    }

    public partial class PageSimulator : System.Windows.Controls.Page
    {
        /// <summary>
        /// Control references are assigned only inside InitializeComponent and stay null until it
        /// has run.
        /// </summary>
        internal Button btnEquipOnOff;
        internal Image imageEquipOnoff;
        internal TextBox textBox_UserID;
        internal DockPanel panelEquipInfo;
        internal Button button_className;
        internal TextBlock textBlock_ClassName;
        internal TextBlock textBlock_BaseLv;
        internal StackPanel panel_job_level;
        internal Button buttonJobDecrease;
        internal TextBlock textBlock_JobLv;
        internal Button buttonJobIncrease;
        internal Image ImageClass;
        internal ToggleButton ToggleButtonGender;
        internal Button buttonEquipSetting;
        internal TabControl tabControl;

        /// <summary>
        /// Each general slot has an image and a text block, both handed out by CreateEquipSlot
        /// through out parameters.
        /// </summary>
        internal TabItem tabitem_equip_general;
        internal Image imgHeadTop;
        internal TextBlock txtHeadTop;
        internal Image imgHeadBottom;
        internal TextBlock txtHeadBottom;
        internal Image imgRhand;
        internal TextBlock txtRhand;
        internal Image imgRobe;
        internal TextBlock txtRobe;
        internal Image imgAccR;
        internal TextBlock txtAccR;
        internal Image imgHeadMiddle;
        internal TextBlock txtHeadMiddle;
        internal Image imgBody;
        internal TextBlock txtBody;
        internal Image imgLhand;
        internal TextBlock txtLhand;
        internal Image imgShoes;
        internal TextBlock txtShoes;
        internal Image imgAccL;
        internal TextBlock txtAccL;

        /// <summary>
        /// Costume slots follow the same image and text pattern, with an S suffix on the field
        /// names.
        /// </summary>
        internal TabItem tabitem_equip_special;
        internal Image imgHeadTopS;
        internal TextBlock txtHeadTopS;
        internal Image imgHeadBottomS;
        internal TextBlock txtHeadBottomS;
        internal Image imgRhandS;
        internal TextBlock txtRhandS;
        internal Image imgRobeS;
        internal TextBlock txtRobeS;
        internal Image imgAccRS;
        internal TextBlock txtAccRS;
        internal Image imgHeadMiddleS;
        internal TextBlock txtHeadMiddleS;
        internal Image imgBodyS;
        internal TextBlock txtBodyS;
        internal Image imgLhandS;
        internal TextBlock txtLhandS;
        internal Image imgShoesS;
        internal TextBlock txtShoesS;
        internal Image imgAccLS;
        internal TextBlock txtAccLS;

        internal TabItem tabitem_equip_buff;
        internal StackPanel panelBuffInfo;
        internal ListBox listboxBuffOption;
        internal TabItem tabitem_equip_option_total;
        internal ListBox listboxItemOption;
        internal TabItem tabitem_skill_damage;
        internal Frame frame_skill_damage;

        internal Button btnBuffOnOff;
        internal Image imageBuffOnOff;
        internal Button btnAddBuff;
        internal Image imageAddBuff;
        internal DockPanel panelBuffOnOff;
        internal ScrollViewer MainScroll;
        internal Frame frameBuffInfo;

        internal Button btnStatusOnOff;
        internal Image imageStatusOnOff;
        internal DockPanel panelStatusInfo;
        /// <summary>
        /// Each base stat owns three text blocks created together by CreateStatusRow: the clickable
        /// value, then the Extra column, then the Weight column, in that left-to-right order.
        /// </summary>
        internal TextBlock textBlock_Str;
        internal TextBlock textBlock_StrExtra;
        internal TextBlock textBlock_StrWeight;
        internal TextBlock textBlock_Agi;
        internal TextBlock textBlock_AgiExtra;
        internal TextBlock textBlock_AgiWeight;
        internal TextBlock textBlock_Vit;
        internal TextBlock textBlock_VitExtra;
        internal TextBlock textBlock_VitWeight;
        internal TextBlock textBlock_Int;
        internal TextBlock textBlock_IntExtra;
        internal TextBlock textBlock_IntWeight;
        internal TextBlock textBlock_Dex;
        internal TextBlock textBlock_DexExtra;
        internal TextBlock textBlock_DexWeight;
        internal TextBlock textBlock_Luk;
        internal TextBlock textBlock_LukExtra;
        internal TextBlock textBlock_LukWeight;
        /// <summary>
        /// The 2 fields are declared before the 1 fields, but CreateValueRow receives the 1 block
        /// first, so the 1 block is shown on the left.
        /// </summary>
        internal TextBlock textBlock_Atk2;
        internal TextBlock textBlock_Atk1;
        internal TextBlock textBlock_Matk2;
        internal TextBlock textBlock_Matk1;
        internal TextBlock textBlock_Hit;
        internal TextBlock textBlock_Cri2;
        internal TextBlock textBlock_Cri1;
        internal TextBlock textBlock_Def2;
        internal TextBlock textBlock_Def1;
        internal TextBlock textBlock_Mdef2;
        internal TextBlock textBlock_Mdef1;
        internal TextBlock textBlock_Flee2;
        internal TextBlock textBlock_Flee1;
        internal Button btnAspdInfo;
        internal TextBlock textBlock_Aspd;
        internal TextBlock textBlock_StatusPoint;

        internal Button btnAttrStatusOnOff;
        internal Image imageAttrStatusOnOff;
        internal DockPanel panelAttrStatusInfo;
        /// <summary>
        /// Trait stats reuse the base stat row layout, with the same three text blocks per stat.
        /// </summary>
        internal TextBlock textBlock_Pow;
        internal TextBlock textBlock_PowExtra;
        internal TextBlock textBlock_PowWeight;
        internal TextBlock textBlock_Sta;
        internal TextBlock textBlock_StaExtra;
        internal TextBlock textBlock_StaWeight;
        internal TextBlock textBlock_Wis;
        internal TextBlock textBlock_WisExtra;
        internal TextBlock textBlock_WisWeight;
        internal TextBlock textBlock_Spl;
        internal TextBlock textBlock_SplExtra;
        internal TextBlock textBlock_SplWeight;
        internal TextBlock textBlock_Con;
        internal TextBlock textBlock_ConExtra;
        internal TextBlock textBlock_ConWeight;
        internal TextBlock textBlock_Crt;
        internal TextBlock textBlock_CrtExtra;
        internal TextBlock textBlock_CrtWeight;
        internal TextBlock textBlock_PAtk;
        internal TextBlock textBlock_SMatk;
        internal TextBlock textBlock_HPlus;
        internal TextBlock textBlock_CriRate;
        internal TextBlock textBlock_Res;
        internal TextBlock textBlock_Mres;
        internal TextBlock textBlock_AttrStatusPoint;

        /// <summary>
        /// The controls are added in display order, because the root StackPanel stacks sections in
        /// the order they are added. The twenty CreateEquipSlot calls consume equipSlotOrder in
        /// sequence: the ten general slots take indices 0 to 9 and the ten costume slots take 10 to
        /// 19. Reordering these calls or the table therefore gives slots the wrong tags. Every
        /// field is set before the method returns, so Page_Loaded can rely on all of them.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += Page_Loaded;

            var root = new StackPanel();

            // Equipment section
            var equipHeader = new DockPanel();
            btnEquipOnOff = CreateOnOffButton(btnEquipOnOff_Click, out imageEquipOnoff);
            DockPanel.SetDock(btnEquipOnOff, Dock.Left);
            equipHeader.Children.Add(btnEquipOnOff);
            textBox_UserID = new TextBox { Margin = new Thickness(4, 0, 0, 0) };
            equipHeader.Children.Add(textBox_UserID);
            root.Children.Add(equipHeader);

            panelEquipInfo = new DockPanel();
            var characterPanel = new StackPanel();
            DockPanel.SetDock(characterPanel, Dock.Top);

            textBlock_ClassName = new TextBlock();
            button_className = new Button { Content = textBlock_ClassName };
            button_className.Click += ButtonClassName_Click;
            characterPanel.Children.Add(button_className);

            var baseLevelPanel = new StackPanel { Orientation = Orientation.Horizontal };
            baseLevelPanel.Children.Add(CreateStepButton("-", ButtonBaseLevelDecrease_Click));
            textBlock_BaseLv = CreateValueText(Button_BaseLevelMouseLeftButtonDown, Button_BaseLevelMouseRightButtonDown, textBlock_BaseLv_PreviewMouseWheel);
            baseLevelPanel.Children.Add(textBlock_BaseLv);
            baseLevelPanel.Children.Add(CreateStepButton("+", ButtonBaseLevelIncrease_Click));
            characterPanel.Children.Add(baseLevelPanel);

            panel_job_level = new StackPanel { Orientation = Orientation.Horizontal };
            buttonJobDecrease = CreateStepButton("-", ButtonJobLevelDecrease_Click);
            panel_job_level.Children.Add(buttonJobDecrease);
            textBlock_JobLv = CreateValueText(Button_JobLevelMouseLeftButtonDown, Button_JobLevelMouseRightButtonDown, textBlock_JobLv_PreviewMouseWheel);
            panel_job_level.Children.Add(textBlock_JobLv);
            buttonJobIncrease = CreateStepButton("+", ButtonJobLevelIncrease_Click);
            panel_job_level.Children.Add(buttonJobIncrease);
            characterPanel.Children.Add(panel_job_level);

            ImageClass = new Image { Width = 48, Height = 48 };
            var characterSelectButton = new Button { Content = ImageClass };
            characterSelectButton.Click += ButtonCharacterSelect_Click;
            characterPanel.Children.Add(characterSelectButton);

            ToggleButtonGender = new ToggleButton { Content = "여성" };
            ToggleButtonGender.Checked += ToggleButton_Checked;
            ToggleButtonGender.Unchecked += ToggleButton_Unchecked;
            characterPanel.Children.Add(ToggleButtonGender);

            buttonEquipSetting = new Button { Content = "장비 관리" };
            buttonEquipSetting.Click += buttonEquipSetting_Click;
            characterPanel.Children.Add(buttonEquipSetting);

            panelEquipInfo.Children.Add(characterPanel);

            tabControl = new TabControl();

            tabitem_equip_general = new TabItem
            {
                Header = "Equip",
                Content = CreateEquipColumns(new[]
                {
                    CreateEquipSlot(out imgHeadTop, out txtHeadTop),
                    CreateEquipSlot(out imgHeadBottom, out txtHeadBottom),
                    CreateEquipSlot(out imgRhand, out txtRhand),
                    CreateEquipSlot(out imgRobe, out txtRobe),
                    CreateEquipSlot(out imgAccR, out txtAccR),
                    CreateEquipSlot(out imgHeadMiddle, out txtHeadMiddle),
                    CreateEquipSlot(out imgBody, out txtBody),
                    CreateEquipSlot(out imgLhand, out txtLhand),
                    CreateEquipSlot(out imgShoes, out txtShoes),
                    CreateEquipSlot(out imgAccL, out txtAccL)
                })
            };
            tabControl.Items.Add(tabitem_equip_general);

            tabitem_equip_special = new TabItem
            {
                Header = "Costume",
                Content = CreateEquipColumns(new[]
                {
                    CreateEquipSlot(out imgHeadTopS, out txtHeadTopS),
                    CreateEquipSlot(out imgHeadBottomS, out txtHeadBottomS),
                    CreateEquipSlot(out imgRhandS, out txtRhandS),
                    CreateEquipSlot(out imgRobeS, out txtRobeS),
                    CreateEquipSlot(out imgAccRS, out txtAccRS),
                    CreateEquipSlot(out imgHeadMiddleS, out txtHeadMiddleS),
                    CreateEquipSlot(out imgBodyS, out txtBodyS),
                    CreateEquipSlot(out imgLhandS, out txtLhandS),
                    CreateEquipSlot(out imgShoesS, out txtShoesS),
                    CreateEquipSlot(out imgAccLS, out txtAccLS)
                })
            };
            tabControl.Items.Add(tabitem_equip_special);

            panelBuffInfo = new StackPanel();
            listboxBuffOption = new ListBox();
            panelBuffInfo.Children.Add(listboxBuffOption);
            tabitem_equip_buff = new TabItem { Header = "Buff", Content = panelBuffInfo };
            tabControl.Items.Add(tabitem_equip_buff);

            listboxItemOption = new ListBox();
            tabitem_equip_option_total = new TabItem { Header = "Options", Content = listboxItemOption };
            tabControl.Items.Add(tabitem_equip_option_total);

            frame_skill_damage = new Frame();
            tabitem_skill_damage = new TabItem { Header = "Skill", Content = frame_skill_damage };
            tabControl.Items.Add(tabitem_skill_damage);

            panelEquipInfo.Children.Add(tabControl);
            root.Children.Add(panelEquipInfo);

            // Buff section
            var buffHeader = new StackPanel { Orientation = Orientation.Horizontal };
            btnBuffOnOff = CreateOnOffButton(btnBuffOnOff_Click, out imageBuffOnOff);
            buffHeader.Children.Add(btnBuffOnOff);
            btnAddBuff = CreateOnOffButton(btnAddBuff_Click, out imageAddBuff);
            buffHeader.Children.Add(btnAddBuff);
            root.Children.Add(buffHeader);

            panelBuffOnOff = new DockPanel();
            MainScroll = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            MainScroll.PreviewMouseWheel += MainScroll_PreviewMouseWheel;
            frameBuffInfo = new Frame();
            MainScroll.Content = frameBuffInfo;
            panelBuffOnOff.Children.Add(MainScroll);
            root.Children.Add(panelBuffOnOff);

            // Status section
            btnStatusOnOff = CreateOnOffButton(btnStatusOnOff_Click, out imageStatusOnOff);
            root.Children.Add(btnStatusOnOff);

            panelStatusInfo = new DockPanel();
            var statusRows = new StackPanel();
            statusRows.Children.Add(CreateStatusRow("STR", ButtonStrDecrease_Click, ButtonStrIncrease_Click,
                Button_StrMouseLeftButtonDown, Button_StrMouseRightButtonDown, textBlock_Str_PreviewMouseWheel,
                out textBlock_Str, out textBlock_StrExtra, out textBlock_StrWeight));
            statusRows.Children.Add(CreateStatusRow("AGI", ButtonAgiDecrease_Click, ButtonAgiIncrease_Click,
                Button_AgiMouseLeftButtonDown, Button_AgiMouseRightButtonDown, textBlock_Agi_PreviewMouseWheel,
                out textBlock_Agi, out textBlock_AgiExtra, out textBlock_AgiWeight));
            statusRows.Children.Add(CreateStatusRow("VIT", ButtonVitDecrease_Click, ButtonVitIncrease_Click,
                Button_VitMouseLeftButtonDown, Button_VitMouseRightButtonDown, textBlock_Vit_PreviewMouseWheel,
                out textBlock_Vit, out textBlock_VitExtra, out textBlock_VitWeight));
            statusRows.Children.Add(CreateStatusRow("INT", ButtonIntDecrease_Click, ButtonIntIncrease_Click,
                Button_IntMouseLeftButtonDown, Button_IntMouseRightButtonDown, textBlock_Int_PreviewMouseWheel,
                out textBlock_Int, out textBlock_IntExtra, out textBlock_IntWeight));
            statusRows.Children.Add(CreateStatusRow("DEX", ButtonDexDecrease_Click, ButtonDexIncrease_Click,
                Button_DexMouseLeftButtonDown, Button_DexMouseRightButtonDown, textBlock_Dex_PreviewMouseWheel,
                out textBlock_Dex, out textBlock_DexExtra, out textBlock_DexWeight));
            statusRows.Children.Add(CreateStatusRow("LUK", ButtonLukDecrease_Click, ButtonLukIncrease_Click,
                Button_LukMouseLeftButtonDown, Button_LukMouseRightButtonDown, textBlock_Luk_PreviewMouseWheel,
                out textBlock_Luk, out textBlock_LukExtra, out textBlock_LukWeight));

            textBlock_Atk2 = new TextBlock();
            textBlock_Atk1 = new TextBlock();
            statusRows.Children.Add(CreateValueRow("ATK", textBlock_Atk1, textBlock_Atk2));
            textBlock_Matk2 = new TextBlock();
            textBlock_Matk1 = new TextBlock();
            statusRows.Children.Add(CreateValueRow("MATK", textBlock_Matk1, textBlock_Matk2));
            textBlock_Hit = new TextBlock();
            statusRows.Children.Add(CreateValueRow("HIT", textBlock_Hit));
            textBlock_Cri2 = new TextBlock();
            textBlock_Cri1 = new TextBlock();
            statusRows.Children.Add(CreateValueRow("CRI", textBlock_Cri1, textBlock_Cri2));
            textBlock_Def2 = new TextBlock();
            textBlock_Def1 = new TextBlock();
            statusRows.Children.Add(CreateValueRow("DEF", textBlock_Def1, textBlock_Def2));
            textBlock_Mdef2 = new TextBlock();
            textBlock_Mdef1 = new TextBlock();
            statusRows.Children.Add(CreateValueRow("MDEF", textBlock_Mdef1, textBlock_Mdef2));
            textBlock_Flee2 = new TextBlock();
            textBlock_Flee1 = new TextBlock();
            statusRows.Children.Add(CreateValueRow("FLEE", textBlock_Flee1, textBlock_Flee2));

            btnAspdInfo = new Button { Content = "정보" };
            btnAspdInfo.Click += btnAspdInfo_Click;
            textBlock_Aspd = new TextBlock();
            statusRows.Children.Add(CreateValueRow("ASPD", btnAspdInfo, textBlock_Aspd));
            textBlock_StatusPoint = new TextBlock();
            statusRows.Children.Add(CreateValueRow("Status Point", textBlock_StatusPoint));

            panelStatusInfo.Children.Add(statusRows);
            root.Children.Add(panelStatusInfo);

            // Trait status section
            btnAttrStatusOnOff = CreateOnOffButton(btnAttrStatusOnOff_Click, out imageAttrStatusOnOff);
            root.Children.Add(btnAttrStatusOnOff);

            panelAttrStatusInfo = new DockPanel();
            var attrRows = new StackPanel();
            attrRows.Children.Add(CreateStatusRow("POW", ButtonPowDecrease_Click, ButtonPowIncrease_Click,
                Button_PowMouseLeftButtonDown, Button_PowMouseRightButtonDown, textBlock_Pow_PreviewMouseWheel,
                out textBlock_Pow, out textBlock_PowExtra, out textBlock_PowWeight));
            attrRows.Children.Add(CreateStatusRow("STA", ButtonStaDecrease_Click, ButtonStaIncrease_Click,
                Button_StaMouseLeftButtonDown, Button_StaMouseRightButtonDown, textBlock_Sta_PreviewMouseWheel,
                out textBlock_Sta, out textBlock_StaExtra, out textBlock_StaWeight));
            attrRows.Children.Add(CreateStatusRow("WIS", ButtonWisDecrease_Click, ButtonWisIncrease_Click,
                Button_WisMouseLeftButtonDown, Button_WisMouseRightButtonDown, textBlock_Wis_PreviewMouseWheel,
                out textBlock_Wis, out textBlock_WisExtra, out textBlock_WisWeight));
            attrRows.Children.Add(CreateStatusRow("SPL", ButtonSplDecrease_Click, ButtonSplIncrease_Click,
                Button_SplMouseLeftButtonDown, Button_SplMouseRightButtonDown, textBlock_Spl_PreviewMouseWheel,
                out textBlock_Spl, out textBlock_SplExtra, out textBlock_SplWeight));
            attrRows.Children.Add(CreateStatusRow("CON", ButtonConDecrease_Click, ButtonConIncrease_Click,
                Button_ConMouseLeftButtonDown, Button_ConMouseRightButtonDown, textBlock_Con_PreviewMouseWheel,
                out textBlock_Con, out textBlock_ConExtra, out textBlock_ConWeight));
            attrRows.Children.Add(CreateStatusRow("CRT", ButtonCrtDecrease_Click, ButtonCrtIncrease_Click,
                Button_CrtMouseLeftButtonDown, Button_CrtMouseRightButtonDown, textBlock_Crt_PreviewMouseWheel,
                out textBlock_Crt, out textBlock_CrtExtra, out textBlock_CrtWeight));

            textBlock_PAtk = new TextBlock();
            attrRows.Children.Add(CreateValueRow("P.ATK", textBlock_PAtk));
            textBlock_SMatk = new TextBlock();
            attrRows.Children.Add(CreateValueRow("S.MATK", textBlock_SMatk));
            textBlock_HPlus = new TextBlock();
            attrRows.Children.Add(CreateValueRow("H.PLUS", textBlock_HPlus));
            textBlock_CriRate = new TextBlock();
            attrRows.Children.Add(CreateValueRow("C.RATE", textBlock_CriRate));
            textBlock_Res = new TextBlock();
            attrRows.Children.Add(CreateValueRow("RES", textBlock_Res));
            textBlock_Mres = new TextBlock();
            attrRows.Children.Add(CreateValueRow("MRES", textBlock_Mres));
            textBlock_AttrStatusPoint = new TextBlock();
            attrRows.Children.Add(CreateValueRow("Trait Point", textBlock_AttrStatusPoint));

            panelAttrStatusInfo.Children.Add(attrRows);
            root.Children.Add(panelAttrStatusInfo);

            Content = new ScrollViewer { Content = root, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        /// <summary>
        /// The button's only content is a 16×16 image with no source. The image is returned through
        /// out so the caller keeps a reference to it and can set its picture later.
        /// </summary>
        private static Button CreateOnOffButton(RoutedEventHandler click, out Image image)
        {
            image = new Image { Width = 16, Height = 16 };
            var button = new Button { Content = image, HorizontalAlignment = HorizontalAlignment.Left };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Both "-" and "+" use MinWidth 20, so the buttons on each side of a value keep at least
        /// the same width.
        /// </summary>
        private static Button CreateStepButton(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, MinWidth = 20 };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Every editable number responds to left click, right click and the mouse wheel. The wheel
        /// handler is attached to the tunneling Preview event. If that handler marks the event
        /// handled, the bubbling MouseWheel never reaches the enclosing ScrollViewer, so the page
        /// does not scroll.
        /// </summary>
        private static TextBlock CreateValueText(MouseButtonEventHandler leftDown, MouseButtonEventHandler rightDown, MouseWheelEventHandler wheel)
        {
            var text = new TextBlock
            {
                MinWidth = 30,
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            text.MouseLeftButtonDown += leftDown;
            text.MouseRightButtonDown += rightDown;
            text.PreviewMouseWheel += wheel;
            return text;
        }

        /// <summary>
        /// Every slot shares Button_Click and Button_RightDown. The handlers tell the slots apart by
        /// the button's Tag, the string value of its EquipLocation, given in the order of creation.
        /// </summary>
        private static readonly EquipLocation[] equipSlotOrder =
        {
            EquipLocation.HEAD_TOP, EquipLocation.HEAD_BOTTOM, EquipLocation.RHAND, EquipLocation.ROBE, EquipLocation.ACCR,
            EquipLocation.HEAD_MIDDLE, EquipLocation.BODY, EquipLocation.LHAND, EquipLocation.SHOES, EquipLocation.ACCL,
            EquipLocation.HEADTOP_S, EquipLocation.HEADBOTTOM_S, EquipLocation.RHAND_S, EquipLocation.ROBE_S, EquipLocation.ACCR_S,
            EquipLocation.HEADMIDDLE_S, EquipLocation.BODY_S, EquipLocation.LHAND_S, EquipLocation.SHOES_S, EquipLocation.ACCL_S,
        };
        /// <summary>
        /// Index of the next equipSlotOrder entry. It is per instance and is never reset. After
        /// both tabs are built it equals 20, which is the table's length, so a further
        /// CreateEquipSlot call would index past the end.
        /// </summary>
        private int equipSlotCount = 0;

        /// <summary>
        /// This helper is an instance method because it reads and advances equipSlotCount. For
        /// example, the first call is tagged HEAD_TOP, and the eleventh call (imgHeadTopS) is
        /// tagged HEADTOP_S.
        /// </summary>
        private Button CreateEquipSlot(out Image image, out TextBlock text)
        {
            image = new Image { Width = 24, Height = 24 };
            text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };
            var content = new StackPanel { Orientation = Orientation.Horizontal };
            content.Children.Add(image);
            content.Children.Add(text);
            var button = new Button { Content = content, HorizontalContentAlignment = HorizontalAlignment.Left };
            // The Tag holds the location's string value from StringEnum, not the enum member
            // itself, so the handlers must compare against strings.
            button.Tag = StringEnum.GetStringValue(equipSlotOrder[equipSlotCount++]);
            button.Click += Button_Click;
            button.MouseRightButtonDown += Button_RightDown;
            return button;
        }

        /// <summary>
        /// Splits the slots into two columns. The first slots.Length / 2 slots go left and the rest
        /// go right. With 10 slots, indices 0 to 4 (head top through AccR) go left and 5 to 9 go
        /// right. With 7 slots, the left column gets 3 and the right gets 4. An empty array gives
        /// two empty columns.
        /// </summary>
        private static UIElement CreateEquipColumns(Button[] slots)
        {
            var columns = new UniformGrid { Columns = 2 };
            var left = new StackPanel();
            var right = new StackPanel();
            int half = slots.Length / 2;
            for (int i = 0; i < slots.Length; i++)
            {
                if (i < half)
                    left.Children.Add(slots[i]);
                else
                    right.Children.Add(slots[i]);
            }
            columns.Children.Add(left);
            columns.Children.Add(right);
            return columns;
        }

        /// <summary>
        /// Lays out a row as: a 40-wide label, "-", the clickable value, the Extra text, the Weight
        /// text, and "+". The three text blocks are returned through out so the caller can store
        /// them in its fields.
        /// </summary>
        private static StackPanel CreateStatusRow(string label, RoutedEventHandler decrease, RoutedEventHandler increase,
            MouseButtonEventHandler leftDown, MouseButtonEventHandler rightDown, MouseWheelEventHandler wheel,
            out TextBlock value, out TextBlock extra, out TextBlock weight)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(new TextBlock { Text = label, Width = 40, VerticalAlignment = VerticalAlignment.Center });
            row.Children.Add(CreateStepButton("-", decrease));
            value = CreateValueText(leftDown, rightDown, wheel);
            row.Children.Add(value);
            extra = new TextBlock { MinWidth = 30, VerticalAlignment = VerticalAlignment.Center };
            row.Children.Add(extra);
            weight = new TextBlock { MinWidth = 30, VerticalAlignment = VerticalAlignment.Center };
            row.Children.Add(weight);
            row.Children.Add(CreateStepButton("+", increase));
            return row;
        }

        /// <summary>
        /// The params array lets a row carry one value, several values, or none, in which case only
        /// the 80-wide label is shown. Values are placed left to right in argument order, so the
        /// ASPD row shows its info button before the number.
        /// </summary>
        private static StackPanel CreateValueRow(string label, params UIElement[] values)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(new TextBlock { Text = label, Width = 80, VerticalAlignment = VerticalAlignment.Center });
            foreach (var value in values)
            {
                // Elements that are not a FrameworkElement are added unchanged. Any other element
                // has its Margin replaced, not merged, with 4 units of right spacing.
                var element = value as FrameworkElement;
                if (element != null)
                {
                    element.Margin = new Thickness(0, 0, 4, 0);
                    element.VerticalAlignment = VerticalAlignment.Center;
                }
                row.Children.Add(value);
            }
            return row;
        }
    }
}
