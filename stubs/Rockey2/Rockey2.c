/* Stand-in for the Rockey2 USB dongle driver (Rockey2.dll) that src/WebForm2.aspx.cs calls.
   No dongle is attached here: Find counts none and every other call answers "no such device"
   (the driver's error code the page names, RY2ERR_NO_SUCH_DEVICE). Built by start.sh into src/bin/libRockey2.so. */
#define RY2ERR_NO_SUCH_DEVICE ((int)0xA0100001)
int RY2_Find(void) { return 0; }
int RY2_Open(int mode, unsigned int uid, unsigned int *hid) { return RY2ERR_NO_SUCH_DEVICE; }
int RY2_Close(int handle) { return RY2ERR_NO_SUCH_DEVICE; }
int RY2_GenUID(int handle, unsigned int *uid, const char *seed, int isProtect) { return RY2ERR_NO_SUCH_DEVICE; }
int RY2_Read(int handle, int block_index, char *buffer512) { return RY2ERR_NO_SUCH_DEVICE; }
int RY2_Write(int handle, int block_index, const char *buffer512) { return RY2ERR_NO_SUCH_DEVICE; }
