/* Stands in for the iOS ad SDKs linked into the player (Immob, the offer-wall plugin, Waps): every
   DllImport("__Internal") of the game. Each call is printed; ad callbacks are sent by the host, as the SDK would. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define LOG(...) do { printf("[native] " __VA_ARGS__); printf("\n"); fflush(stdout); } while (0)

static int requested;

/* OffterWallManagerPlugin */
void init(const char *name) { LOG("init(%s)", name); }
int isConnectionInternet(void) { LOG("isConnectionInternet()"); return 1; }

/* WapsManagerPlugin */
void _connectInit(void) { LOG("_connectInit()"); }
void _adShow(void) { LOG("_adShow()"); }
void _popShow(void) { LOG("_popShow()"); }
void _offerShow(void) { LOG("_offerShow()"); }
void _getPoints(void) { LOG("_getPoints()"); }
void _awardPoints(int point) { LOG("_awardPoints(%d)", point); }
void _spendPoints(int point) { LOG("_spendPoints(%d)", point); }
void _closePopAd(void) { LOG("_closePopAd()"); }
void _showBanner(void) { LOG("_showBanner()"); }
void _closeBanner(void) { LOG("_closeBanner()"); }

/* ImmobManager */
void InitializeImmob(const char *entranceid, const char *delegateObject, const char *accountId, const char *key)
{ LOG("InitializeImmob(%s, %s, %s, %s)", entranceid, delegateObject, accountId, key); }
void RequestImmobView(const char *key) { LOG("RequestImmobView(%s)", key); requested = 1; }
void DisplayImmobView(const char *key) { LOG("DisplayImmobView(%s)", key); }
void ShowImmobView(const char *key) { LOG("ShowImmobView(%s)", key); }
void HideImmobView(const char *key) { LOG("HideImmobView(%s)", key); }
void PauseImmobView(const char *key) { LOG("PauseImmobView(%s)", key); }
void ResumeImmobView(const char *key) { LOG("ResumeImmobView(%s)", key); }
void DestroyImmobView(const char *key) { LOG("DestroyImmobView(%s)", key); }
void ImmobScoreQuery(const char *entranceid, const char *accountId, const char *key)
{ LOG("ImmobScoreQuery(%s, %s, %s)", entranceid, accountId, key); }
void ImmobScoreSubstract(double score, const char *entranceId, const char *accountId, const char *key)
{ LOG("ImmobScoreSubstract(%g, %s, %s, %s)", score, entranceId, accountId, key); }
void ImmobAddAdViewOntoParentView(const char *key, float x, float y)
{ LOG("ImmobAddAdViewOntoParentView(%s, %g, %g)", key, x, y); }
int ImmobGetIsAdReady(const char *key) { LOG("ImmobGetIsAdReady(%s)", key); return requested; }

/* The returned string is freed by the runtime's marshaller, so it must be a heap copy. */
char *ImmobGetUDID(const char *key)
{
    char id[128] = "unknown";
    FILE *f = fopen("/etc/machine-id", "r");
    LOG("ImmobGetUDID(%s)", key);
    if (f) {
        if (fgets(id, sizeof id, f))
            id[strcspn(id, "\n")] = 0;
        fclose(f);
    }
    return strdup(id);
}
