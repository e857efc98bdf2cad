// Stand-ins for the Camera Filter Pack image effects (a renderer's: each is only switched on and off).
using UnityEngine;

public class CameraFilterPack_3D_Anomaly : Behaviour { }
public class CameraFilterPack_3D_Ghost : Behaviour { }
public class CameraFilterPack_AAA_Blood_Hit : Behaviour { }
public class CameraFilterPack_Blur_BlurHole : Behaviour { }
public class CameraFilterPack_Blur_Focus : Behaviour { }
public class CameraFilterPack_Color_Chromatic_Plus : Behaviour { }
public class CameraFilterPack_Color_RGB : Behaviour { }
public class CameraFilterPack_Distortion_Dream : Behaviour { }
public class CameraFilterPack_Film_Grain : Behaviour { }
public class CameraFilterPack_Real_VHS : Behaviour { }
