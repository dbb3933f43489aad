/* Stand-in for shutdown.dll, the program's native library that asks Windows for the power
 * actions of this machine. The machine is not powered down here: each call is recorded. */
#include "record.h"

void Suspend(void) { record("shutdown Suspend"); }
void Hibernate(void) { record("shutdown Hibernate"); }
void FSuspend(void) { record("shutdown FSuspend"); }
void FHibernate(void) { record("shutdown FHibernate"); }
void SwitchUser(void) { record("shutdown SwitchUser"); }
