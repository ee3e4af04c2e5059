/* Stand-in for Windows' COM activation (ole32.dll): CoCreateInstance asks the one
   class factory that registered itself here for the object of a CLSID. */
#include <stdint.h>

typedef void *(*ClassFactory)(const void *clsid);

static ClassFactory factory;

void RegisterClassFactory(ClassFactory create)
{
    factory = create;
}

int32_t CoCreateInstance(const void *clsid, void *outer, uint32_t context, const void *iid, void **object)
{
    *object = factory ? factory(clsid) : 0;
    /* REGDB_E_CLASSNOTREG where no class answers */
    return *object ? 0 : (int32_t)0x80040154;
}
