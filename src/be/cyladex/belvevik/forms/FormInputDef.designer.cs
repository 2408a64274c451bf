using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip.interfaces;

namespace be.cyladex.belvevik.forms
{
    partial class FormInputDef
    {
		private void SetButtons()
        {
            base.SuspendLayout();
            this.btnCustomize.Visible = false;
            this.tbcAurusOLED.Visible = false;
            this.ClearButtons();
            int index = ((CmbObject)this.cmbInterfaces.SelectedItem).Index;
            switch (index)
            {
                case 1:
                    this.MakeSwitchButtons(8);
                    this.SetSwitchButtonSize(35, 35);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(189), this.GetHeigth(209));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(107), this.GetHeigth(209));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(189), this.GetHeigth(168));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(148), this.GetHeigth(168));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(107), this.GetHeigth(168));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(189), this.GetHeigth(127));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(148), this.GetHeigth(127));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(107), this.GetHeigth(127));
                    return;
                case 5:
                    this.MakeSwitchButtons(8);
                    this.SetButtonImage(this.mSwitchButtons, 3, 7, (Image)RsmPic.GetObject("toetsled"));
                    this.SetSwitchButtonSize(30, 42);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(186), this.GetHeigth(235));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(114), this.GetHeigth(235));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(186), this.GetHeigth(188));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(150), this.GetHeigth(188));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(114), this.GetHeigth(188));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(40), this.GetHeigth(235));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(40), this.GetHeigth(188));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(40), this.GetHeigth(141));
                    this.btnCustomize.Visible = true;
                    this.btnCustomize.Size = new Size(this.GetWidth(140), this.GetHeigth(35));
                    this.btnCustomize.Location = new Point(this.GetWidth(98), this.GetHeigth(137));
                    return;
                case 6:
                    this.MakeSwitchButtons(8);
                    this.SetButtonImage(this.mSwitchButtons, 0, 5, (Image)RsmPic.GetObject("toetsled"));
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(274), this.GetHeigth(302));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(242), this.GetHeigth(302));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(240), this.GetHeigth(178));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(212), this.GetHeigth(178));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(184), this.GetHeigth(178));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(114), this.GetHeigth(178));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(86), this.GetHeigth(178));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(58), this.GetHeigth(178));
                    this.SetSwitchButtonSize(26, 38);
                    return;
                case 8:
                    this.MakeSwitchButtons(8);
                    this.SetButtonImage(this.mSwitchButtons, 0, 7, (Image)RsmPic.GetObject("toetsled"));
                    this.SetSwitchButtonSize(30, 42);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(186), this.GetHeigth(236));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(114), this.GetHeigth(236));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(186), this.GetHeigth(189));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(150), this.GetHeigth(189));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(114), this.GetHeigth(189));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(186), this.GetHeigth(142));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(150), this.GetHeigth(142));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(114), this.GetHeigth(142));
                    return;
                case 9:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(60), this.GetHeigth(324));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(60), this.GetHeigth(300));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(60), this.GetHeigth(276));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(60), this.GetHeigth(252));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(60), this.GetHeigth(228));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(60), this.GetHeigth(204));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(60), this.GetHeigth(180));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(60), this.GetHeigth(156));
                    this.SetSwitchButtonSize(30, 18);
                    return;
                case 11:
                case 12:
                    if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 12))
                    {
                        this.MakeSensorButtons(4);
                    }
                    else
                    {
                        this.MakeSensorButtons(8);
                    }
                    if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index != 12))
                    {
                        this.mSensorButtons[4].Location = new Point(this.GetWidth(244), this.GetHeigth(310));
                        this.mSensorButtons[5].Location = new Point(this.GetWidth(244), this.GetHeigth(272));
                        this.mSensorButtons[6].Location = new Point(this.GetWidth(244), this.GetHeigth(234));
                        this.mSensorButtons[7].Location = new Point(this.GetWidth(244), this.GetHeigth(196));
                    }
                    this.mSensorButtons[3].Location = new Point(this.GetWidth(62), this.GetHeigth(310));
                    this.mSensorButtons[2].Location = new Point(this.GetWidth(62), this.GetHeigth(272));
                    this.mSensorButtons[1].Location = new Point(this.GetWidth(62), this.GetHeigth(234));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(62), this.GetHeigth(196));
                    this.SetSenorButtonSize(22, 34);
                    return;
                case 13:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(202), this.GetHeigth(284));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(172), this.GetHeigth(284));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(232), this.GetHeigth(244));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(202), this.GetHeigth(244));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(172), this.GetHeigth(244));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(232), this.GetHeigth(204));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(202), this.GetHeigth(204));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(172), this.GetHeigth(204));
                    this.SetSwitchButtonSize(26, 38);
                    return;
                case 14:
                case 15:
                case 27:
                case 36:
                case 37:
                case 40:
                case 41:
                    {
                        int height = 22;
                        if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 15))
                        {
                            this.MakeAudioButtons(1);
                        }
                        else if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 14))
                        {
                            this.MakeAudioButtons(6);
                        }
                        else if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 27))
                        {
                            this.MakeAudioButtons(4);
                            this.mAudioButtons[0].Text = "A";
                            this.mAudioButtons[1].Text = "B";
                            this.mAudioButtons[2].Text = "C";
                            this.mAudioButtons[3].Text = "D";
                        }
                        else if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 40))
                        {
                            this.MakeAudioButtons(8);
                            this.mAudioButtons[0].Text = "A";
                            this.mAudioButtons[1].Text = "B";
                            this.mAudioButtons[2].Text = "C";
                            this.mAudioButtons[3].Text = "D";
                            this.mAudioButtons[4].Text = "E";
                            this.mAudioButtons[5].Text = "F";
                            this.mAudioButtons[6].Text = "G";
                            this.mAudioButtons[7].Text = "H";
                            height = 26;
                        }
                        else if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 41))
                        {
                            this.MakeAudioButtons(7);
                            this.mAudioButtons[0].Text = "I";
                            this.mAudioButtons[1].Text = "J";
                            this.mAudioButtons[2].Text = "K";
                            this.mAudioButtons[3].Text = "L";
                            this.mAudioButtons[4].Text = "M";
                            this.mAudioButtons[5].Text = "N";
                            this.mAudioButtons[6].Text = "O";
                            height = 26;
                        }
                        else
                        {
                            this.MakeAudioButtons(8);
                        }
                        this.SetAudioButtonSize(34, height);
                        for (int n = 0; n < this.mAudioButtons.Count; n++)
                        {
                            this.mAudioButtons[n].Location = new Point(this.GetWidth(22 + 36 * n), this.GetHeigth(68));
                        }
                        return;
                    }
                case 16:
                    this.MakeSwitchButtons(8);
                    this.SetButtonImage(this.mSwitchButtons, 0, 4, (Image)RsmPic.GetObject("toetsled"));
                    this.SetSwitchButtonSize(32, 42);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(268), this.GetHeigth(300));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(225), this.GetHeigth(300));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(182), this.GetHeigth(300));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(198), this.GetHeigth(200));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(106), this.GetHeigth(200));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(198), this.GetHeigth(156));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(152), this.GetHeigth(156));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(106), this.GetHeigth(156));
                    return;
                case 17:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(178), this.GetHeigth(161));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(77), this.GetHeigth(191));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(178), this.GetHeigth(127));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(77), this.GetHeigth(157));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(178), this.GetHeigth(93));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(77), this.GetHeigth(123));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(178), this.GetHeigth(59));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(77), this.GetHeigth(89));
                    this.SetSwitchButtonSize(47, 25);
                    return;
                case 18:
                    this.MakeSwitchButtons(8);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 7, 9);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(178), this.GetHeigth(293));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(77), this.GetHeigth(323));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(178), this.GetHeigth(259));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(77), this.GetHeigth(289));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(178), this.GetHeigth(225));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(77), this.GetHeigth(255));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(178), this.GetHeigth(191));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(77), this.GetHeigth(221));
                    this.SetSwitchButtonSize(47, 25);
                    return;
                case 19:
                    this.MakeSwitchButtons(8);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 7, 17);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(191), this.GetHeigth(166));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(99), this.GetHeigth(194));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(191), this.GetHeigth(136));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(99), this.GetHeigth(164));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(191), this.GetHeigth(106));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(99), this.GetHeigth(134));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(191), this.GetHeigth(76));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(99), this.GetHeigth(104));
                    this.SetSwitchButtonSize(47, 25);
                    return;
                case 20:
                    this.MakeSwitchButtons(8);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 7, 25);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(191), this.GetHeigth(286));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(99), this.GetHeigth(314));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(191), this.GetHeigth(256));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(99), this.GetHeigth(284));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(191), this.GetHeigth(226));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(99), this.GetHeigth(254));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(191), this.GetHeigth(196));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(99), this.GetHeigth(224));
                    this.SetSwitchButtonSize(47, 25);
                    return;
                case 21:
                    this.MakeSensorButtons(2);
                    this.mSensorButtons[1].Location = new Point(this.GetWidth(224), this.GetHeigth(86));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(158), this.GetHeigth(86));
                    this.SetSenorButtonSize(38, 20);
                    return;
                case 58:
                    this.MakeSensorButtons(2);
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(227), this.GetHeigth(95));
                    this.mSensorButtons[1].Location = new Point(this.GetWidth(201), this.GetHeigth(95));
                    this.SetSenorButtonSize(18, 24);
                    return;
                case 22:
                    this.MakeAudioButtons(4);
                    this.MakeSwitchButtons(8);
                    this.mAudioButtons[3].Location = new Point(this.GetWidth(294), this.GetHeigth(222));
                    this.mAudioButtons[2].Location = new Point(this.GetWidth(294), this.GetHeigth(196));
                    this.mAudioButtons[1].Location = new Point(this.GetWidth(294), this.GetHeigth(170));
                    this.mAudioButtons[0].Location = new Point(this.GetWidth(294), this.GetHeigth(144));
                    this.SetAudioButtonSize(29, 22);
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(56), this.GetHeigth(328));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(94), this.GetHeigth(328));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(132), this.GetHeigth(328));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(56), this.GetHeigth(301));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(94), this.GetHeigth(301));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(132), this.GetHeigth(301));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(56), this.GetHeigth(274));
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(94), this.GetHeigth(274));
                    this.SetSwitchButtonSize(30, 22);
                    return;
                case 23:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(96), this.GetHeigth(175));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(58), this.GetHeigth(175));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(134), this.GetHeigth(202));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(96), this.GetHeigth(202));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(58), this.GetHeigth(202));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(134), this.GetHeigth(229));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(96), this.GetHeigth(229));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(58), this.GetHeigth(229));
                    this.SetSwitchButtonSize(29, 22);
                    return;
                case 24:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(274), this.GetHeigth(65));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(238), this.GetHeigth(65));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(202), this.GetHeigth(65));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(166), this.GetHeigth(65));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(130), this.GetHeigth(65));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(94), this.GetHeigth(65));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(58), this.GetHeigth(65));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(22), this.GetHeigth(65));
                    this.SetSwitchButtonSize(34, 24);
                    return;
                case 25:
                case 35:
                    this.MakeSwitchButtons(1);
                    this.mSwitchButtons[0].Text = RsmInt.GetString("DoorFunction");
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 70), this.GetHeigth(186));
                    this.SetSwitchButtonSize(180, 25);
                    return;
                case 26:
                    this.MakeSwitchButtons(8);
                    this.SetButtonImage(this.mSwitchButtons, 3, 7, (Image)RsmPic.GetObject("toetsled"));
                    this.SetSwitchButtonSize(32, 44);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(290), this.GetHeigth(203));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(188), this.GetHeigth(203));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(290), this.GetHeigth(152));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(240), this.GetHeigth(152));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(188), this.GetHeigth(152));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(116), this.GetHeigth(50));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(73), this.GetHeigth(50));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(30), this.GetHeigth(50));
                    this.btnCustomize.Visible = true;
                    this.btnCustomize.Size = new Size(this.GetWidth(140), this.GetHeigth(41));
                    this.btnCustomize.Location = new Point(this.GetWidth(6), this.GetHeigth(178));
                    return;
                case 28:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(164), this.GetHeigth(202));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(132), this.GetHeigth(202));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(196), this.GetHeigth(173));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(164), this.GetHeigth(173));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(132), this.GetHeigth(173));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(196), this.GetHeigth(144));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(164), this.GetHeigth(144));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(132), this.GetHeigth(144));
                    this.SetSwitchButtonSize(28, 24);
                    return;
                case 29:
                case 32:
                case 33:
                    this.MakeSwitchButtons(8);
                    this.btnCustomize.Visible = true;
                    this.btnCustomize.Size = new Size(this.GetWidth(159), this.GetHeigth(41));
                    this.btnCustomize.Location = new Point(this.GetWidth(146), this.GetHeigth(258));
                    this.SetSwitchButtonSize(18, 18);
                    if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index != 33))
                    {
                        this.mSwitchButtons[0].Size = new Size(this.GetWidth(26), this.GetHeigth(18));
                    }
                    if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 32))
                    {
                        this.mSwitchButtons[0].Location = new Point(this.GetWidth(124), this.GetHeigth(146));
                    }
                    else
                    {
                        if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 29))
                        {
                            this.mSwitchButtons[0].Location = new Point(this.GetWidth(84), this.GetHeigth(120));
                        }
                        else
                        {
                            this.mSwitchButtons[0].Location = new Point(this.GetWidth(42), this.GetHeigth(280));
                        }
                    }
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(92), this.GetHeigth(326));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(42), this.GetHeigth(326));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(92), this.GetHeigth(303));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(67), this.GetHeigth(303));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(42), this.GetHeigth(303));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(92), this.GetHeigth(280));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(67), this.GetHeigth(280));
                    return;
                case 30:
                case 31:
                    {
                        int num = 320;
                        this.MakeSwitchButtons(8);
                        for (int i = 0; i < this.mSwitchButtons.Count; i++)
                        {
                            this.mSensorButtons.Add(this.mSwitchButtons[i]);
                        }
                        if ((((CmbObject)this.cmbInterfaces.SelectedItem).Index == 31))
                        {
                            this.SetButtonNumber(this.mSwitchButtons, 0, 7, 9);
                            num = 52;
                        }
                        this.mSwitchButtons[7].Location = new Point(this.GetWidth(268), this.GetHeigth(num));
                        this.mSwitchButtons[6].Location = new Point(this.GetWidth(252), this.GetHeigth(num));
                        this.mSwitchButtons[5].Location = new Point(this.GetWidth(236), this.GetHeigth(num));
                        this.mSwitchButtons[4].Location = new Point(this.GetWidth(220), this.GetHeigth(num));
                        this.mSwitchButtons[3].Location = new Point(this.GetWidth(196), this.GetHeigth(num));
                        this.mSwitchButtons[2].Location = new Point(this.GetWidth(180), this.GetHeigth(num));
                        this.mSwitchButtons[1].Location = new Point(this.GetWidth(164), this.GetHeigth(num));
                        this.mSwitchButtons[0].Location = new Point(this.GetWidth(148), this.GetHeigth(num));
                        this.SetSwitchButtonSize(16, 34);
                        return;
                    }
                case 10:
                case 34:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(78), this.GetHeigth(314));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(78), this.GetHeigth(292));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(78), this.GetHeigth(270));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(78), this.GetHeigth(248));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(78), this.GetHeigth(226));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(78), this.GetHeigth(204));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(78), this.GetHeigth(182));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(78), this.GetHeigth(160));
                    this.SetSwitchButtonSize(30, 18);
                    return;
                case 38:
                    this.MakeSwitchButtons(8);
                    this.SetSwitchButtonSize(42, 23);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(163), this.GetHeigth(215));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(75), this.GetHeigth(215));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(163), this.GetHeigth(188));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(119), this.GetHeigth(188));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(75), this.GetHeigth(188));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(163), this.GetHeigth(161));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(119), this.GetHeigth(161));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(75), this.GetHeigth(161));
                    return;
                case 39:
                    this.MakeSwitchButtons(8);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 7, 9);
                    this.SetSwitchButtonSize(35, 19);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(248), this.GetHeigth(220));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(211), this.GetHeigth(220));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(248), this.GetHeigth(200));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(211), this.GetHeigth(200));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(248), this.GetHeigth(180));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(211), this.GetHeigth(180));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(248), this.GetHeigth(160));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(211), this.GetHeigth(160));
                    return;
                case 44:
                    this.MakeSwitchButtons(8);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 7, 9);
                    this.SetSwitchButtonSize(35, 19);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(248), this.GetHeigth(220));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(206), this.GetHeigth(220));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(248), this.GetHeigth(200));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(206), this.GetHeigth(200));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(248), this.GetHeigth(180));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(206), this.GetHeigth(180));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(248), this.GetHeigth(160));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(206), this.GetHeigth(160));
                    return;
                case 42:
                    this.MakeSensorButtons(8);
                    this.mSensorButtons[7].Location = new Point(this.GetWidth(274), this.GetHeigth(325));
                    this.mSensorButtons[6].Location = new Point(this.GetWidth(238), this.GetHeigth(325));
                    this.mSensorButtons[5].Location = new Point(this.GetWidth(202), this.GetHeigth(325));
                    this.mSensorButtons[4].Location = new Point(this.GetWidth(166), this.GetHeigth(325));
                    this.mSensorButtons[3].Location = new Point(this.GetWidth(130), this.GetHeigth(325));
                    this.mSensorButtons[2].Location = new Point(this.GetWidth(94), this.GetHeigth(325));
                    this.mSensorButtons[1].Location = new Point(this.GetWidth(58), this.GetHeigth(325));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(22), this.GetHeigth(325));
                    this.SetSenorButtonSize(34, 22);
                    return;
                case 43:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(173), this.GetHeigth(219));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(140), this.GetHeigth(219));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(107), this.GetHeigth(219));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(74), this.GetHeigth(219));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(173), this.GetHeigth(161));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(140), this.GetHeigth(161));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(107), this.GetHeigth(161));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(74), this.GetHeigth(161));
                    this.SetSwitchButtonSize(32, 19);
                    this.btnCustomize.Visible = true;
                    this.btnCustomize.Size = new Size(this.GetWidth(130), this.GetHeigth(35));
                    this.btnCustomize.Location = new Point(this.GetWidth(75), this.GetHeigth(182));
                    return;
                case 45:
                case 46:
                case 49:
                case 60:
                case 240:
                case 241:
                    return;
                case 47:
                    this.MakeSwitchButtons(8);
                    this.MakeSensorButtons(1);
                    this.SetSwitchButtonSize(32, 32);
                    this.btnVertical.Visible = true;
                    this.btnHorizontal.Visible = true;
                    this.mSensorButtons[0].Size = new Size(this.GetWidth(32), this.GetHeigth(32));
                    this.mSensorButtons[0].Text = "";
                    this.mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                    if ((this.mIInterface.Orientation == 0))
                    {
                        this.mSwitchButtons[7].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(142 + this.picInterface.Top));
                        this.mSwitchButtons[6].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(108 + this.picInterface.Top));
                        this.mSwitchButtons[5].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(74 + this.picInterface.Top));
                        this.mSwitchButtons[4].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(40 + this.picInterface.Top));
                        this.mSwitchButtons[3].Location = new Point(this.GetWidth(189), this.GetHeigth(222));
                        this.mSwitchButtons[2].Location = new Point(this.GetWidth(112), this.GetHeigth(222));
                        this.mSwitchButtons[1].Location = new Point(this.GetWidth(189), this.GetHeigth(144));
                        this.mSwitchButtons[0].Location = new Point(this.GetWidth(112), this.GetHeigth(144));
                        this.mSensorButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 160 - 83 - 32 - 24), this.GetHeigth(this.picInterface.Top + 280 - 32));
                        return;
                    }
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(this.picInterface.Left + 280 - 32), this.GetHeigth(this.picInterface.Top + 160 - 83 - 32 - 24));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(this.picInterface.Left + 280 - 64 - 2), this.GetHeigth(this.picInterface.Top + 160 - 83 - 32 - 24));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(this.picInterface.Left + 280 - 96 - 4), this.GetHeigth(this.picInterface.Top + 160 - 83 - 32 - 24));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(this.picInterface.Left + 280 - 128 - 6), this.GetHeigth(this.picInterface.Top + 160 - 83 - 32 - 24));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(189), this.GetHeigth(222));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(112), this.GetHeigth(222));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(189), this.GetHeigth(144));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(112), this.GetHeigth(144));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 280 - 32), this.GetHeigth(this.picInterface.Top + 267));
                    return;
                case 48:
                case 62:
                    {
                        this.tbcAurusOLED.Visible = true;
                        this.MakeSwitchButtons(32);
                        this.MakeSensorButtons(1);
                        this.SetSwitchButtonSize(32, 32);
                        for (int j = 0; j < 32; j++)
                        {
                            this.mSwitchButtons[j].Text = "" + (j % 8 + 1);
                        }
                        this.mSensorButtons[0].Size = new Size(this.GetWidth(32), this.GetHeigth(32));
                        this.btnVertical.Visible = true;
                        this.btnHorizontal.Visible = true;
                        this.mSensorButtons[0].Text = "";
                        this.mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                        this.btnCustomize.Visible = true;
                        if ((this.mIInterface.Orientation == 0))
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                this.mSwitchButtons[8 * k + 7].Location = new Point(this.GetWidth(197), this.GetHeigth(248));
                                this.mSwitchButtons[8 * k + 6].Location = new Point(this.GetWidth(103), this.GetHeigth(248));
                                this.mSwitchButtons[8 * k + 5].Location = new Point(this.GetWidth(197), this.GetHeigth(205));
                                this.mSwitchButtons[8 * k + 4].Location = new Point(this.GetWidth(103), this.GetHeigth(205));
                                this.mSwitchButtons[8 * k + 3].Location = new Point(this.GetWidth(197), this.GetHeigth(162));
                                this.mSwitchButtons[8 * k + 2].Location = new Point(this.GetWidth(103), this.GetHeigth(162));
                                this.mSwitchButtons[8 * k + 1].Location = new Point(this.GetWidth(197), this.GetHeigth(119));
                                this.mSwitchButtons[8 * k].Location = new Point(this.GetWidth(103), this.GetHeigth(119));
                            }
                            this.mSensorButtons[0].Location = new Point(this.GetWidth(20), this.GetHeigth(322));
                            this.btnCustomize.Size = new Size(this.GetWidth(154), this.GetHeigth(32));
                            this.btnCustomize.Location = new Point(this.GetWidth(89), this.GetHeigth(322));
                        }
                        else
                        {
                            for (int l = 0; l < 4; l++)
                            {
                                this.mSwitchButtons[8 * l + 7].Location = new Point(this.GetWidth(217), this.GetHeigth(231));
                                this.mSwitchButtons[8 * l + 6].Location = new Point(this.GetWidth(173), this.GetHeigth(231));
                                this.mSwitchButtons[8 * l + 5].Location = new Point(this.GetWidth(129), this.GetHeigth(231));
                                this.mSwitchButtons[8 * l + 4].Location = new Point(this.GetWidth(85), this.GetHeigth(231));
                                this.mSwitchButtons[8 * l + 3].Location = new Point(this.GetWidth(217), this.GetHeigth(136));
                                this.mSwitchButtons[8 * l + 2].Location = new Point(this.GetWidth(173), this.GetHeigth(136));
                                this.mSwitchButtons[8 * l + 1].Location = new Point(this.GetWidth(129), this.GetHeigth(136));
                                this.mSwitchButtons[8 * l].Location = new Point(this.GetWidth(85), this.GetHeigth(136));
                            }
                            this.mSensorButtons[0].Location = new Point(this.GetWidth(258), this.GetHeigth(300));
                            this.btnCustomize.Size = new Size(this.GetWidth(146), this.GetHeigth(40));
                            this.btnCustomize.Location = new Point(this.GetWidth(95), this.GetHeigth(179));
                        }
                        for (int m = 0; m < this.tbcAurusOLED.TabPages.Count; m++)
                        {
                            this.tbcAurusOLED.TabPages[m].Text = ((AURUS_OLED_Interface)this.mIInterface).mOledTable.mPages[m].mName;
                        }
                        this.tbcAurusOLED_SelectedIndexChanged(null, null);
                        return;
                    }
                case 50:
                    this.MakeSwitchButtons(8);
                    this.MakeSensorButtons(1);
                    this.SetSwitchButtonSize(32, 32);
                    this.btnVertical.Visible = true;
                    this.btnHorizontal.Visible = true;
                    this.mSensorButtons[0].Size = new Size(this.GetWidth(32), this.GetHeigth(32));
                    this.mSensorButtons[0].Text = "";
                    this.mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                    if ((this.mIInterface.Orientation == 0))
                    {
                        this.mSwitchButtons[7].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 64 + 4 + 1));
                        this.mSwitchButtons[6].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 32 + 2 + 1));
                        this.mSwitchButtons[5].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 1));
                        this.mSwitchButtons[4].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 32 - 1));
                        this.mSwitchButtons[3].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 64 - 2 - 1));
                        this.mSwitchButtons[2].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 96 - 4 - 1));
                        this.mSwitchButtons[1].Location = new Point(this.GetWidth(181), this.GetHeigth(184));
                        this.mSwitchButtons[0].Location = new Point(this.GetWidth(119), this.GetHeigth(184));
                        this.mSensorButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 160 - 83 - 32 - 24), this.GetHeigth(this.picInterface.Top + 160 + 83 - 32));
                        return;
                    }
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 64 + 4 + 1));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 32 + 2 + 1));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 1));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 32 - 1));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 64 - 2 - 1));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 96 - 4 - 1));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(150), this.GetHeigth(215));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(150), this.GetHeigth(152));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 160 - 83 - 32 - 24), this.GetHeigth(this.picInterface.Top + 160 + 83 - 32));
                    return;
                case 51:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(176), this.GetHeigth(223));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(119), this.GetHeigth(223));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(162), this.GetHeigth(201));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(105), this.GetHeigth(201));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(176), this.GetHeigth(179));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(119), this.GetHeigth(179));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(162), this.GetHeigth(157));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(105), this.GetHeigth(157));
                    this.SetSwitchButtonSize(51, 21);
                    this.btnCustomize.Visible = true;
                    this.btnCustomize.Size = new Size(this.GetWidth(154), this.GetHeigth(32));
                    this.btnCustomize.Location = new Point(this.GetWidth(89), this.GetHeigth(300));
                    return;
                case 52:
                    this.MakeSwitchButtons(8);
                    this.MakeSensorButtons(2);
                    this.SetSwitchButtonSize(32, 32);
                    this.MakeAurusSenseBtn(this.GetWidth(147), this.GetHeigth(181), this.GetWidth(38), this.GetHeigth(38));
                    this.mSensorButtons[0].Size = new Size(this.GetWidth(32), this.GetHeigth(32));
                    this.mSensorButtons[0].Text = "";
                    this.mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                    this.mSensorButtons[1].Size = new Size(this.GetWidth(32), this.GetHeigth(32));
                    this.mSensorButtons[1].Text = "";
                    this.mSensorButtons[1].Image = (Image)RsmPic.GetObject("TDS12025_light");
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 64 + 4 + 1));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 32 + 2 + 1));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 + 1));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 32));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 64 - 2));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(this.picInterface.Left + 267), this.GetHeigth(this.picInterface.Top + 160 - 96 - 4));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(186), this.GetHeigth(184));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(114), this.GetHeigth(184));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 160 - 83 - 32 - 24), this.GetHeigth(this.picInterface.Top + 160 + 83 - 32));
                    this.mSensorButtons[1].Location = new Point(this.GetWidth(this.picInterface.Left + 160 - 83 - 32 - 24), this.GetHeigth(this.picInterface.Top + 160 + 83 - 32 - 32 - 5));
                    return;
                case 53:
                    this.SetButtonsForAURUS_4_S();
                    return;
                case 54:
                    this.SetButtonsForAURUS_4_S();
                    this.btnCustomize.Visible = true;
                    this.btnCustomize.Size = new Size(this.GetWidth(154), this.GetHeigth(32));
                    this.btnCustomize.Location = new Point(this.GetWidth(89), this.GetHeigth(292));
                    return;
                case 55:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(69), this.GetHeigth(190));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(95), this.GetHeigth(190));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(121), this.GetHeigth(190));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(147), this.GetHeigth(190));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(173), this.GetHeigth(190));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(199), this.GetHeigth(190));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(225), this.GetHeigth(190));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(251), this.GetHeigth(190));
                    this.SetSwitchButtonSize(25, 25);
                    return;
                case 56:
                    this.MakeSwitchButtons(8);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 7, 9);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(4), this.GetHeigth(185));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(30), this.GetHeigth(185));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(56), this.GetHeigth(185));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(82), this.GetHeigth(185));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(108), this.GetHeigth(185));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(134), this.GetHeigth(185));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(230), this.GetHeigth(185));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(256), this.GetHeigth(185));
                    this.SetSwitchButtonSize(25, 52);
                    return;
                case 57:
                    this.MakeSwitchButtons(4);
                    this.SetButtonNumber(this.mSwitchButtons, 0, 3, 17);
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(35), this.GetHeigth(175));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(61), this.GetHeigth(175));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(87), this.GetHeigth(175));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(113), this.GetHeigth(175));
                    this.SetSwitchButtonSize(25, 52);
                    return;
                case 59:
                    this.MakeSensorButtons(1);
                    this.mSensorButtons[0].Size = new Size(this.GetWidth(32), this.GetHeigth(32));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(this.picInterface.Left + 160 - 83 - 32 - 24), this.GetHeigth(this.picInterface.Top + 160 + 83 - 32));
                    return;
                case 61:
                    this.SetButtonsForAURUS_1();
                    return;
                case 63:
                    {
                        this.MakeSwitchButtons(16);
                        for (int m = 0; m < this.mSwitchButtons.Count; m++)
                        {
                            this.mSensorButtons.Add(this.mSwitchButtons[m]);
                        }
                        this.mSwitchButtons[15].Location = new Point(this.GetWidth(234), this.GetHeigth(294));
                        this.mSwitchButtons[14].Location = new Point(this.GetWidth(226), this.GetHeigth(260));
                        this.mSwitchButtons[13].Location = new Point(this.GetWidth(218), this.GetHeigth(294));
                        this.mSwitchButtons[12].Location = new Point(this.GetWidth(210), this.GetHeigth(260));
                        this.mSwitchButtons[11].Location = new Point(this.GetWidth(202), this.GetHeigth(294));
                        this.mSwitchButtons[10].Location = new Point(this.GetWidth(194), this.GetHeigth(260));
                        this.mSwitchButtons[9].Location = new Point(this.GetWidth(186), this.GetHeigth(294));
                        this.mSwitchButtons[8].Location = new Point(this.GetWidth(178), this.GetHeigth(260));
                        this.mSwitchButtons[7].Location = new Point(this.GetWidth(170), this.GetHeigth(294));
                        this.mSwitchButtons[6].Location = new Point(this.GetWidth(162), this.GetHeigth(260));
                        this.mSwitchButtons[5].Location = new Point(this.GetWidth(154), this.GetHeigth(294));
                        this.mSwitchButtons[4].Location = new Point(this.GetWidth(146), this.GetHeigth(260));
                        this.mSwitchButtons[3].Location = new Point(this.GetWidth(138), this.GetHeigth(294));
                        this.mSwitchButtons[2].Location = new Point(this.GetWidth(130), this.GetHeigth(260));
                        this.mSwitchButtons[1].Location = new Point(this.GetWidth(122), this.GetHeigth(294));
                        this.mSwitchButtons[0].Location = new Point(this.GetWidth(114), this.GetHeigth(260));
                        this.SetSwitchButtonSize(16, 34);
                        return;
                    }
                case 244:
                    this.MakeSwitchButtons(4);
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(201), this.GetHeigth(305));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(180), this.GetHeigth(305));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(159), this.GetHeigth(305));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(138), this.GetHeigth(305));
                    this.SetSwitchButtonSize(17, 25);
                    return;
                case 245:
                    this.MakeSwitchButtons(8);
                    this.mSwitchButtons[7].Location = new Point(this.GetWidth(270), this.GetHeigth(260));
                    this.mSwitchButtons[6].Location = new Point(this.GetWidth(247), this.GetHeigth(260));
                    this.mSwitchButtons[5].Location = new Point(this.GetWidth(270), this.GetHeigth(229));
                    this.mSwitchButtons[4].Location = new Point(this.GetWidth(247), this.GetHeigth(229));
                    this.mSwitchButtons[3].Location = new Point(this.GetWidth(199), this.GetHeigth(310));
                    this.mSwitchButtons[2].Location = new Point(this.GetWidth(178), this.GetHeigth(310));
                    this.mSwitchButtons[1].Location = new Point(this.GetWidth(157), this.GetHeigth(310));
                    this.mSwitchButtons[0].Location = new Point(this.GetWidth(136), this.GetHeigth(310));
                    this.SetSwitchButtonSize(17, 25);
                    return;
                case 246:
                case 247:
                    this.MakeSensorButtons(8);
                    this.mSensorButtons[4].Location = new Point(this.GetWidth(173), this.GetHeigth(75));
                    this.mSensorButtons[5].Location = new Point(this.GetWidth(188), this.GetHeigth(75));
                    this.mSensorButtons[6].Location = new Point(this.GetWidth(203), this.GetHeigth(75));
                    this.mSensorButtons[7].Location = new Point(this.GetWidth(218), this.GetHeigth(75));
                    this.mSensorButtons[3].Location = new Point(this.GetWidth(215), this.GetHeigth(302));
                    this.mSensorButtons[2].Location = new Point(this.GetWidth(200), this.GetHeigth(302));
                    this.mSensorButtons[1].Location = new Point(this.GetWidth(185), this.GetHeigth(302));
                    this.mSensorButtons[0].Location = new Point(this.GetWidth(170), this.GetHeigth(302));
                    this.SetSenorButtonSize(15, 25);
                    return;
                case 2:
                case 3:
                case 4:
                case 7:
                case 242:
                case 243:
                default:
                    break;
            }
            this.MakeSwitchButtons(8);
            this.SetSwitchButtonSize(75, 27);
            this.mSwitchButtons[7].Location = new Point(22, 309);
            this.mSwitchButtons[6].Location = new Point(21, 276);
            this.mSwitchButtons[5].Location = new Point(21, 243);
            this.mSwitchButtons[4].Location = new Point(21, 210);
            this.mSwitchButtons[3].Location = new Point(21, 177);
            this.mSwitchButtons[2].Location = new Point(21, 144);
            this.mSwitchButtons[1].Location = new Point(21, 111);
            this.mSwitchButtons[0].Location = new Point(21, 78);
        }
    }
}
