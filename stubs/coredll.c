/* Заглушка coredll.dll телефона: вызовы метода ввода, которыми Form1 (SetInputMode)
   переключает поле на ввод цифр. Метода ввода здесь нет: ничего не меняют и возвращают 0. */
void *GetCapture(void) { return 0; }
void *GetWindow(void *hWnd, int uCmd) { return 0; }
unsigned int SendMessage(void *hWnd, unsigned int msg, unsigned int wParam, unsigned int lParam) { return 0; }
