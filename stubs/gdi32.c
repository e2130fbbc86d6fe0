/*
 * gdi32.dll の代役（Windows以外・Monoで使う）
 * GlobalObjects.GDI が宣言する８関数を、宣言どおりの引数で受け、
 * GDI の文書どおりの戻り値を一つのデバイス状態から返す。描画はしない。
 * Windowsでは本物の gdi32.dll が使われる（stubs/ViewPLT.dll.config はMonoだけが読む）。
 */
#include <stdint.h>
#include <stdlib.h>

typedef struct { int style, width, color; } PEN;
typedef struct { int x, y; } POINT;

static PEN stockpen = { 0, 1, 0 };     /* 既定のペン（実線・幅１・黒） */
static void *selected = &stockpen;     /* 選択中のオブジェクト */
static int rop2 = 13;                  /* 描画モード（R2_COPYPEN） */
static POINT cur;                      /* 現在位置 */

void *CreatePen(int style, int width, int color)
{
    PEN *pen = malloc(sizeof(PEN));
    pen->style = style;
    pen->width = width;
    pen->color = color;
    return pen;
}

int DeleteObject(void *obj)
{
    if (obj != &stockpen) free(obj);
    return 1;
}

void *SelectObject(void *hdc, void *obj)
{
    void *old = selected;
    selected = obj;
    return old;
}

int SetROP2(void *hdc, int mode)
{
    int old = rop2;
    rop2 = mode;
    return old;
}

intptr_t MoveToEx(void *hdc, int x, int y, int oldp)
{
    if (oldp != 0) *(POINT *)(intptr_t)oldp = cur;
    cur.x = x;
    cur.y = y;
    return 1;
}

int LineTo(void *hdc, int x, int y)
{
    cur.x = x;
    cur.y = y;
    return 1;
}

int Arc(void *hdc, int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
{
    return 1;
}

int SetPixelV(void *hdc, int x, int y, int color)
{
    return 1;
}
