/// <summary>
/// The controller buttons KGUIManager navigates with, as the controllers send them. Select is the
/// A button, the one the keyboard sends for Return.
/// </summary>
public enum KGuiButtonExtended {
	DpadUp = TalreLorButton.talreLorButtonDPADUp,
	DpadDown = TalreLorButton.talreLorButtonDPADDown,
	DpadLeft = TalreLorButton.talreLorButtonDPADLeft,
	DpadRight = TalreLorButton.talreLorButtonDPADRight,
	Select = TalreLorButton.talreLorButtonA
};

/// <summary>
/// The page buttons of the swipe lists, as the controllers send them.
/// </summary>
public enum KGUINavigationButton {
	K_BIND_L1 = TalreLorButton.talreLorButtonL1,
	K_BIND_R1 = TalreLorButton.talreLorButtonR1
};
